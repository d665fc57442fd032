/*
 * Turns a shop button press into a store purchase request, and can show a follow-up pack popup.
 * Each button carries an IAPType. On a click, ButtonClick checks for internet, records that type
 * in the static typeIapCurrent, asks IAPControler to buy the matching store product ID and logs
 * click events. For the six basic gem packs, the event name depends on whether an IAPPackAfter
 * instance exists. Without internet only a no-internet popup appears, and no purchase state
 * changes. ShowPopupIAPAfter stores a PlayerPrefs flag and places one of three pack prefabs under
 * the UI canvas. FlyIconReward hands reward amounts to UIIAPHandle for its effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPItem : MonoBehaviour
{

    /// <summary>
    /// Chooses which branch of ButtonClick runs, and so which product ID is requested.
    /// </summary>
    public IAPType iapType;
    public GameObject dadObj;


    /// <summary>
    /// Set in OnEnable, so with several items enabled it refers to whichever was enabled last.
    /// </summary>
    public static IAPItem intance;
    /// <summary>
    /// Shared by every item. It is written just before each BuyProductID call, so it holds the type
    /// of the latest purchase attempt, and nothing in this class clears it afterwards.
    /// </summary>
    public static IAPType typeIapCurrent;
    /// <summary>
    /// Key strings named after the product types. The purchase calls below pass store product ID
    /// strings, not these keys.
    /// </summary>
    public const string keyIAP_25_GEMS = "IAP_25_GEMS";
    public const string keyIAP_45_GEMS = "IAP_45_GEMS";
    public const string keyIAP_100_GEMS = "IAP_100_GEMS";
    public const string keyIAP_2500_COINS = "IAP_2500_COINS";
    public const string keyIAP_4500_COINS = "IAP_4500_COINS";
    public const string keyIAP_10000_COINS = "IAP_10000_COINS";
    public const string keyIAP_JUNIOR_CHEF_PACK = "IAP_JUNIOR_CHEF_PACK";
    public const string keyIAP_MASTER_CHEF_PACK = "IAP_MASTER_CHEF_PACK";
    public const string keyIAP_SOUS_CHEF_PACK = "IAP_SOUS_CHEF_PACK";

    public const string keyIAP_GEM_PACK1 = "IAP_GEM_PACK1";
    public const string keyIAP_GEM_PACK2 = "IAP_GEM_PACK2";
    public const string keyIAP_GEM_PACK3 = "IAP_GEM_PACK3";
    /// <summary>
    /// PlayerPrefs key that ShowPopupIAPAfter sets to 1.
    /// </summary>
    public const string keyBuyIAP = "keyBuyIAP";
    // Start is called before the first frame update
    void Start()
    {

    }


    void OnEnable()
    {
        intance = this;
    }

    /// <summary>
    /// Every case follows the same order: an internet check, then recording the type, then the
    /// purchase request, then logging. Because of that order, an offline click leaves
    /// typeIapCurrent at its previous value and starts no purchase.
    /// </summary>
    public void ButtonClick()
    {
       
        // An IAPType with no case here passes through the switch, and the click does nothing.
        switch (this.iapType)
        {
            case IAPType.IAP_25_GEMS:

                if (SkeletonIRVExample.HasInternet())
                {
                    // Written before the purchase call, so it already holds this button's type
                    // while BuyProductID runs.
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1");

                    // If an IAPPackAfter instance exists, the logged event uses the "basic" name;
                    // otherwise the general click event is logged. The five cases below for the
                    // other basic gem packs repeat this choice with their own names.
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack1_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_1");
                    }
                    // This analytics call runs whichever event name was logged above.
                    UnityAnalyticsManager.whisk_pack_1_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            case IAPType.IAP_45_GEMS:

                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x1");
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack2_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_2");
                    }
                    UnityAnalyticsManager.whisk_pack_2_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            case IAPType.IAP_100_GEMS:
                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x1");
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack3_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_3");
                    }
                    UnityAnalyticsManager.whisk_pack_3_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            case IAPType.IAP_GEM_PACK1:
                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4");
                 
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack4_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_4");
                    }
                    UnityAnalyticsManager.whisk_pack_4_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            case IAPType.IAP_GEM_PACK2:
                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x1");
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack5_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_5");
                    }
                    UnityAnalyticsManager.whisk_pack_5_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            case IAPType.IAP_GEM_PACK3:
                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x1");
                    if (IAPPackAfter.intance != null)
                    {
                        GameSetting.LogEvent("Click_gem_pack6_basic");
                    }
                    else
                    {
                        GameSetting.LogEvent("Click_to_buy_gem_pack_6");
                    }
                    UnityAnalyticsManager.whisk_pack_6_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            // The starter pack logs one fixed event name, with no IAPPackAfter check.
            case IAPType.STARTER_PACK:
                if (SkeletonIRVExample.HasInternet())
                {
                    typeIapCurrent = iapType;
                    IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpack");
                    GameSetting.LogEvent("Click_button_buy_SP");
                    UnityAnalyticsManager.Starter_pack_purchase_clicked();
                }
                else
                {
                    GameSetting.showNoInternetPopup();
                }
                break;

            // From here on, each case leaves early with return when offline, which has the same
            // effect as the if/else form above. These multiplied packs log a single event and make
            // no UnityAnalyticsManager call.
            case IAPType.IAP_GEM_PACK1_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1x3");
                GameSetting.LogEvent("Click_gem_pack1_special");
                break;
            case IAPType.IAP_GEM_PACK1_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1x5");
                GameSetting.LogEvent("Click_gem_pack1_fancy");
                break;

            case IAPType.IAP_GEM_PACK2_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x3");
                GameSetting.LogEvent("Click_gem_pack2_special");
                break;
            case IAPType.IAP_GEM_PACK2_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x5");
                GameSetting.LogEvent("Click_gem_pack2_fancy");
                break;

            case IAPType.IAP_GEM_PACK3_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x3");
                GameSetting.LogEvent("Click_gem_pack3_special");
                break;
            case IAPType.IAP_GEM_PACK3_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x5");
                GameSetting.LogEvent("Click_gem_pack3_fancyl");
                break;

            case IAPType.IAP_GEM_COMBO1_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4x3");
                GameSetting.LogEvent("Click_gem_pack4_special");
                break;
            case IAPType.IAP_GEM_COMBO1_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4x5");
                GameSetting.LogEvent("Click_gem_pack4_fancy");
                break;

            case IAPType.IAP_GEM_COMBO2_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x3");
                GameSetting.LogEvent("Click_gem_pack5_special");
                break;
            case IAPType.IAP_GEM_COMBO2_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x5");
                GameSetting.LogEvent("Click_gem_pack5_fancy");
                break;

            case IAPType.IAP_GEM_COMBO3_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x3");
                GameSetting.LogEvent("Click_gem_pack6_special");
                break;
            case IAPType.IAP_GEM_COMBO3_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x5");
                GameSetting.LogEvent("Click_gem_pack6_fancy");
                break;

            // Bundle purchases log no click event; only the type is recorded and the purchase
            // requested.
            case IAPType.IAP_BUNDLES_1:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles1");
                break;

            case IAPType.IAP_BUNDLES_2:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles2");
                break;

            case IAPType.IAP_BUNDLES_3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles3");
                break;

            case IAPType.IAP_BUNDLES_4:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;
            case IAPType.IAP_VIP1:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;

            case IAPType.IAP_VIP2:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;
        }

    }

    /// <summary>
    /// Passes both amounts unchanged to UIIAPHandle.Instance.OnPlayEffect. gem defaults to 0, so a
    /// coin-only reward can be passed with one argument.
    /// </summary>
    public void FlyIconReward(int coin, int gem = 0)
    {
        UIIAPHandle.Instance.OnPlayEffect(coin, gem);
      
    }


    public static void CheckShowIapAfter()
    {
    }


    /// <summary>
    /// keyBuyIAP is set to 1 before the switch, so the flag is stored even when typePopUp matches
    /// no case and no popup appears. Type 1 loads PackCoin, types 2 and 4 both load PackGem, and
    /// type 3 loads PackCoinGem.
    /// </summary>
    public static void ShowPopupIAPAfter(int typePopUp)
    {
        PlayerPrefs.SetInt(keyBuyIAP, 1);
        switch (typePopUp)
        {
            case 1:
                // Resources.Load needs the prefab under a Resources folder at this path, and the
                // cast gives null if the asset is not a GameObject.
                GameObject popupIapPack = Instantiate(Resources.Load("Prefab/IAP/PackCoin") as GameObject);

                // The popup is parented to Canvas first, then moved to Canvas/Panel whenever
                // GameManage.instance exists. GameObject.Find only sees active objects, so the
                // named object must be active at this moment.
                popupIapPack.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    popupIapPack.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }

                // Assigning transform.parent keeps the world position and adjusts scale to match.
                // Local position and scale are therefore reset afterwards, so the popup sits at
                // its parent's origin at its natural size.
                popupIapPack.transform.localPosition = Vector3.zero;
                popupIapPack.transform.localScale = Vector3.one;
                // Makes the popup visible even if the prefab was saved inactive.
                popupIapPack.SetActive(true);
                break;  
            case 2:
                popupIapPack = Instantiate(Resources.Load("Prefab/IAP/PackGem") as GameObject);

                popupIapPack.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    popupIapPack.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }

                popupIapPack.transform.localPosition = Vector3.zero;
                popupIapPack.transform.localScale = Vector3.one;
                popupIapPack.SetActive(true);
                break;
            case 3:
                popupIapPack = Instantiate(Resources.Load("Prefab/IAP/PackCoinGem") as GameObject);

                popupIapPack.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    popupIapPack.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }

                popupIapPack.transform.localPosition = Vector3.zero;
                popupIapPack.transform.localScale = Vector3.one;
                popupIapPack.SetActive(true);
                break;
            case 4:
                // Type 4 builds the same PackGem popup as type 2, with identical placement.
                popupIapPack = Instantiate(Resources.Load("Prefab/IAP/PackGem") as GameObject);

                popupIapPack.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    popupIapPack.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }

                popupIapPack.transform.localPosition = Vector3.zero;
                popupIapPack.transform.localScale = Vector3.one;
                popupIapPack.SetActive(true);
                break;
            // Any other value leaves the scene unchanged, although keyBuyIAP has already been set.
            default:
                break;
        }
       
    }
}
