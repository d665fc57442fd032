namespace GameSupport
{
    // The tab the shop opens on (UIMapHandle.OnShowShop); no caller names one yet.
    public enum IAP_TAB
    {
    }
}
