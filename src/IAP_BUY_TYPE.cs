namespace GameSupport
{
    // How the current purchase is being made (ShopManager.iapBuyType): RV = by a rewarded video.
    public enum IAP_BUY_TYPE
    {
        NONE,
        RV
    }
}
