using GameSupport;
using UnityEngine;

// The game's in-app billing wrapper (an object of the start scene that lives on). A paid purchase grants its pack:
// a gem pack adds its gems (GameSetting.iapGem1-3, iapGemPackGem1-3 for gempack1-6, times 3 or 5 for the x3/x5
// packs) and flies them in with UIIAPHandle; a bundle (GameSetting.rewardIAPBundles1-4) and the starter pack
// (DataManager.rewardBuyStarterPack) open a gift box that grants them. An unpaid one shows the shop's error popup.
// The store is an outside service that can't be reached here: it is never initialized (no local prices) and answers
// every purchase unpaid, unless a test sets purchasePaid.
public class IAPControler : MonoBehaviour
{
    public static IAPControler instance;
    public static bool isInitDone;
    public static IAP_State IAP_eventState;
    // Test switch: the store answers a purchase paid (off: unpaid).
    public static bool purchasePaid;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        Debug.Log("IAP: the store can't be reached, not initialized");
    }

    // Shows the store's local prices (GameSetting.localPriceArray) again; the store never gave any.
    public void OnInitializedAgain()
    {
        Debug.Log("IAP: no local prices from the store");
    }

    public void BuyProductID(string productId)
    {
        if (purchasePaid)
        {
            OnPurchaseSucceeded(productId);
        }
        else
        {
            OnPurchaseFailed(productId);
        }
    }

    void OnPurchaseSucceeded(string productId)
    {
        GameSetting.LogEvent("IAP_purchase_" + productId + "_" + IAP_eventState);
        PlayerPrefs.SetInt("buyAnyThing", 1);
        // "com.fenroza.cookit.gempack2x3" -> "gempack2x3"
        string pack = productId.Substring(productId.LastIndexOf('.') + 1);
        if (pack.StartsWith("starterpack"))
        {
            PlayerPrefs.SetInt("is_buy_starter_pack", 1);
            if (StarterPackControler.intance)
            {
                StarterPackControler.intance.OnShowEffect(DataManager.Instance.rewardBuyStarterPack);
            }
            else
            {
                OnRewardBox(DataManager.Instance.rewardBuyStarterPack);
            }
        }
        else if (pack.StartsWith("bundles"))
        {
            int[][] bundles = { GameSetting.rewardIAPBundles1, GameSetting.rewardIAPBundles2, GameSetting.rewardIAPBundles3, GameSetting.rewardIAPBundles4 };
            int[] r = bundles[int.Parse(pack.Substring(7)) - 1];
            OnRewardBox(new ModelReward { coin = r[0], whisk = r[1], boostIce = r[2], boostCake = r[3], boostServe = r[4], boostPan = r[5], boostX2 = r[6], boostTime = r[7] });
        }
        else
        {
            // gempack<1-6>, then x1/x3/x5 or nothing (x1)
            int[] gems = { GameSetting.iapGem1, GameSetting.iapGem2, GameSetting.iapGem3, GameSetting.iapGemPackGem1, GameSetting.iapGemPackGem2, GameSetting.iapGemPackGem3 };
            int gem = gems[pack[7] - '1'] * (pack.Length > 8 ? pack[9] - '0' : 1);
            GameConstan.AddGem(gem, true);
            UnityAnalyticsManager.Whisk_earning(gem);
            if (UIIAPHandle.Instance)
            {
                UIIAPHandle.Instance.OnPlayEffect(0, gem);
            }
        }
    }

    // The gift box grants the reward when it opens; with no box to open here, it is granted at once.
    void OnRewardBox(ModelReward reward)
    {
        if (UIIAPHandle.Instance)
        {
            UIIAPHandle.Instance.OnPlayEffectGiftBox(reward);
        }
        else
        {
            GameData.OnRewardByModelReward(reward);
        }
    }

    void OnPurchaseFailed(string productId)
    {
        Debug.Log("IAP: " + productId + " not paid");
        if (IAPInfo.intance)
        {
            IAPInfo.intance.popupErorrIAP.SetActive(true);
        }
    }
}
