// What the map's shop button points at (UIMapHandle): the shop's daily reward, earned by the levels won today
// (ShopManager.totalWinLevel, back to 0 each day), else the boost on sale in the boost shop (PlayerPrefs
// "ITEM_SALE_BOOST", which ItemBoostShop reads).
using UnityEngine;

public class DailyRewardManager : Singleton<DailyRewardManager>
{
    public bool HasDailyReward()
    {
        return ShopManager.totalWinLevel > 0;
    }

    public bool HasRotationalSale()
    {
        return PlayerPrefs.GetString("ITEM_SALE_BOOST") != string.Empty;
    }
}
