/*
 * Drives one entry in the boost shop: it shows the entry's price, owned count and lock state, and
 * spends gems to grant three units of the chosen boost kind. OnEnable loads the localized sale
 * prefix. OnInitData then picks the price for kind_Boost, applies the sale discount when the
 * stored sale kind matches, and sets the lock visuals from a PlayerPrefs key for each kind. The
 * computed price is kept in whiskCost and later charged by ShowPopUpBuy, so OnInitData must have
 * run for the current kind before a purchase. After a successful purchase, updateState re-runs
 * OnInitData and refreshes the count label, and EffectBuyBoost plays the spawn and pulse feedback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance is set up in the Inspector with one kind_Boost. Every method branches on that
/// value, so the same component serves all kinds.
/// </summary>
public class ItemBoostShop : MonoBehaviour
{    
   /// <summary>
   /// Shared info panel. ShowInfo and ShowLevelUnlock activate it and fill its InfoBoost
   /// component's title, icon and body text.
   /// </summary>
   public GameObject infoBoost;
   public GameObject buyPopUp;
   /// <summary>
   /// For most kinds its Image sprite swaps between activeBuy and disactiveBuy. For BoostHeart its
   /// first three children are toggled instead.
   /// </summary>
   public GameObject buttonBuy;
   /// <summary>
   /// Shown by OnInitData while the kind's PlayerPrefs unlock key is absent, and hidden once the
   /// key exists.
   /// </summary>
   public GameObject iConLock;
   public GameObject iconBoost;
   /// <summary>
   /// Selects the branch every switch in this class takes. BoostTimer and BoostCustomer only get
   /// body text in ShowInfo; OnInitData has empty cases for them.
   /// </summary>
   public KindBoost kind_Boost;
   public Image icon;
   public Text title;
   /// <summary>
   /// Owned-count label. OnInitData and imageTextBoost write it, and EffectBuyBoost pulses its
   /// scale.
   /// </summary>
   public Text numberCurrent;
   public Text txtCost;
   /// <summary>
   /// Sprite copied into the info panel in place of this entry's icon for most kinds.
   /// </summary>
   public Sprite iconType;
   public Sprite activeBuy;
   public Sprite disactiveBuy;
   
   /// <summary>
   /// effectFly is the prefab cloned on each purchase, and iconEffect is the object the clone is
   /// parented under.
   /// </summary>
   [SerializeField] private GameObject effectFly, iconEffect;

   /// <summary>
   /// Sale badge image toggled by OnShowSales and OnHideSales, with its label text in txtSale.
   /// </summary>
   public Image imgSale;
   public Text txtSale;
   private KindBoost randomBoost;
   /// <summary>
   /// Gem price from the most recent OnInitData call, before truncation. ShowPopUpBuy charges
   /// (int)whiskCost. BoostHeart never sets it, because BuyHeart uses a fixed 5.
   /// </summary>
   private float whiskCost;
   List<KindBoost> listKindBoost = new List<KindBoost>();
   
   /// <summary>
   /// Localized sale prefix, filled in OnEnable and read by OnInitData when it builds the badge
   /// text.
   /// </summary>
   string sale;
   void OnEnable()
   {
       // Runs ahead of the GetText lookup on every enable, so the prefix is looked up again each
       // time the entry becomes active.
       LocalizationText.GetLanguage();
        sale = LocalizationText.GetText("ui_43");
   }

   /// <summary>
   /// Refreshes price, sale badge, owned count and lock visuals for kind_Boost. For unlocked boost
   /// kinds it also registers the kind in BoostShopControler.listKindBoost. It runs when the shop
   /// sets the entry up, and again after each purchase through updateState and after BuyHeart.
   /// </summary>
   public void OnInitData()
   {
        // The badge text is written for every kind, but the badge only appears where OnShowSales
        // runs. Example: the prefix with percentSaleBoost 20 gives the prefix, a space and "20%".
        txtSale.text = sale +" "+ GameSetting.percentSaleBoost + "%";
        switch (kind_Boost)
        {
            case KindBoost.BoostTimer:
                break;
            case KindBoost.BoostCustomer:
                break;
            case KindBoost.Boost1:
                    
                    // A discount applies only when this kind is the one named by the stored sale
                    // key, so at most one entry shows a reduced price.
                    if (OnCheckSalesItem(KindBoost.Boost1))
                    {
                        // Discounted price is price minus price times percent/100. Dividing by
                        // 100f makes the fraction a float, so 20 becomes 0.2 rather than 0.
                        // Example: price 100 at 20 percent gives 100 - 100*0.2 = 80.
                        whiskCost = GameSetting.priceBoostNoBurnX3 - GameSetting.priceBoostNoBurnX3 *
                            (GameSetting.percentSaleBoost / 100f);
                        OnShowSales();
                    }else{
                        OnHideSales();
                        whiskCost = GameSetting.priceBoostNoBurnX3;   
                    }
                    txtCost.text = (int)whiskCost + string.Empty;
                    numberCurrent.text = string.Empty + GameConstan.GetNumberNotFire();
                    txtCost.text = whiskCost.ToString();
                    // Locked: the buy sprite turns inactive and the lock icon replaces the boost
                    // icon. The Button's enabled flag is not changed here, so clicks still arrive,
                    // and the purchase paths recheck this same key before spending anything.
                    if (!PlayerPrefs.HasKey("TutorialLevel12"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        // Unlocked: the icon is shown, the lock hidden, and the Button enabled
                        // with the active sprite.
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;                        
                        // BoostShopControler.listKindBoost is a static list shared by all entries.
                        // The Contains check keeps it free of duplicates, since OnInitData runs
                        // again after every purchase.
                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.Boost1))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.Boost1);
                        }
                    }
                    break;
            case KindBoost.Boost2:

                    // Same price, sale and lock steps as Boost1, using the double-coin price and
                    // count and the TutorialLevel6 key.
                    if (OnCheckSalesItem(KindBoost.Boost2))
                    {
                        OnShowSales();
                        whiskCost = GameSetting.priceBoostDoubleCoinX3 - GameSetting.priceBoostDoubleCoinX3 *
                            (GameSetting.percentSaleBoost / 100f);
                    }
                    else
                    {
                        OnHideSales();
                        whiskCost = GameSetting.priceBoostDoubleCoinX3;   
                    }
                    // The label shows the truncated integer. Example: 45 at 15 percent is 45 -
                    // 6.75 = 38.25, shown as 38, which is the same figure the (int) cast in
                    // ShowPopUpBuy charges.
                    txtCost.text = (int)whiskCost + string.Empty;
                    numberCurrent.text = string.Empty + GameConstan.GetNumberDoubleCoin();
                    if (!PlayerPrefs.HasKey("TutorialLevel6"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;   
                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.Boost2))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.Boost2);
                        }
                    }
                    break;
            case KindBoost.Boost3:
                    // Same steps with the fast-cook price and count, gated by TutorialLevel19.
                    if (OnCheckSalesItem(KindBoost.Boost3))
                    {
                        OnShowSales();
                        whiskCost = GameSetting.priceBoostFastCookX3 - GameSetting.priceBoostFastCookX3 *
                            (GameSetting.percentSaleBoost / 100f);
                        
                    }else{
                        OnHideSales();
                        whiskCost = GameSetting.priceBoostFastCookX3;   
                    }
                    txtCost.text = (int)whiskCost + string.Empty;
                    numberCurrent.text = string.Empty + GameConstan.GetNumberFastCook();
                    
                    if (!PlayerPrefs.HasKey("TutorialLevel19"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;
                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.Boost3))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.Boost3);
                        }
                    }
                    break;
            // Hearts have a fixed price of 5 gems, the same amount BuyHeart deducts. There is no
            // sale or unlock check for them.
            case KindBoost.BoostHeart:
                    txtCost.text = 5 + string.Empty;
                    var heart = GameConstan.GetHeart();
                    numberCurrent.text = string.Empty + heart;
                    // At the cap, child 2 is shown, children 0 and 1 are hidden, and the Button is
                    // disabled so BuyHeart cannot be reached from it. Below the cap it is the
                    // reverse, with the Button enabled again.
                    if (heart==GameConstan.maxHeart)
                    {
                        buttonBuy.transform.GetChild(0).gameObject.SetActive(false);
                        buttonBuy.transform.GetChild(1).gameObject.SetActive(false);
                        buttonBuy.transform.GetChild(2).gameObject.SetActive(true);
                        buttonBuy.GetComponent<Button>().enabled = false;
                    }else
                    {
                        buttonBuy.transform.GetChild(0).gameObject.SetActive(true);
                        buttonBuy.transform.GetChild(1).gameObject.SetActive(true);
                        buttonBuy.transform.GetChild(2).gameObject.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                    }
                    break;
            case KindBoost.BoostIce:
                    // Same steps with the stop-time price and count, gated by the
                    // TutorialBoostHappyHour key.
                    if (OnCheckSalesItem(KindBoost.BoostIce))
                    {
                        whiskCost = GameSetting.PriceBoostIceX3 - GameSetting.PriceBoostIceX3 *
                            (GameSetting.percentSaleBoost / 100f);
                        OnShowSales();
                    }else{
                        OnHideSales();
                        whiskCost = GameSetting.PriceBoostIceX3;   
                    }
                    txtCost.text = (int)whiskCost + string.Empty;
                    
                    numberCurrent.text = string.Empty + GameConstan.GetNumberBoostStopTime();
                    if (!PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;
                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.BoostIce))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.BoostIce);
                        }
                    }
                    break;
            case KindBoost.BoostCake:
                    
                    // Same steps with the cupcake price and count, gated by TutorialLevel8.
                    if (OnCheckSalesItem(KindBoost.BoostCake))
                    {
                        OnShowSales();
                        whiskCost = GameSetting.PriceBoostCakeX3 - GameSetting.PriceBoostCakeX3 *
                            (GameSetting.percentSaleBoost / 100f);
                    }else{
                        OnHideSales();
                        whiskCost = GameSetting.PriceBoostCakeX3;   
                    }
                    txtCost.text = (int)whiskCost + string.Empty;
                    numberCurrent.text = string.Empty + GameConstan.GetNumberCupcake();
                    if (!PlayerPrefs.HasKey("TutorialLevel8"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;
                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.BoostCake))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.BoostCake);
                        }
                    }
                    break;
            case KindBoost.BoostServeFast:
                    // Same steps with the serve-fast price and count, gated by the
                    // TutorialBoostGroceries key.
                    if (OnCheckSalesItem(KindBoost.BoostServeFast))
                    {
                        OnShowSales();
                        whiskCost = GameSetting.PriceBoostServerX3 - GameSetting.PriceBoostServerX3 *
                            (GameSetting.percentSaleBoost / 100f);
                        
                    }else{
                        OnHideSales();
                        whiskCost = GameSetting.PriceBoostServerX3;   
                    }
                    txtCost.text = (int)whiskCost + string.Empty;
                    numberCurrent.text = string.Empty + GameConstan.GetNumberBoostServeFast();
                    if (!PlayerPrefs.HasKey("TutorialBoostGroceries"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                    }
                    else
                    {
                        icon.gameObject.SetActive(true);
                        iConLock.SetActive(false);
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;

                        if (!BoostShopControler.listKindBoost.Contains(KindBoost.BoostServeFast))
                        {
                            BoostShopControler.listKindBoost.Add(KindBoost.BoostServeFast);
                        }
                    }
                    break;
            // Endless tickets take their undiscounted price and owned count from SupportEndless.
            // Unlike the boost kinds, nothing is added to BoostShopControler.listKindBoost when
            // they are unlocked.
            case KindBoost.TicketEndless:
                    whiskCost = SupportEndless.priceBuyX3;
                    txtCost.text = SupportEndless.priceBuyX3 + string.Empty;
                    numberCurrent.text = string.Empty + SupportEndless.GetTicketEndless();
                
                    if (!PlayerPrefs.HasKey("KEY_OPEN_ENDLESS"))
                    {
                        buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                        iConLock.SetActive(true);
                        iconBoost.SetActive(false);
                        // This break and the one after the if/else both leave the switch, so the
                        // two branches exit the same way.
                        break;
                    }
                    else
                    {
                        buttonBuy.GetComponent<Button>().enabled = true;
                        buttonBuy.GetComponent<Image>().sprite = activeBuy;
                        iConLock.SetActive(false);
                        icon.gameObject.SetActive(true);
                    }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns true only when the string stored under ITEM_SALE_BOOST equals the enum name of
    /// typeBoost, for example "BoostIce". The comparison is case-sensitive, and because one string
    /// is stored, at most one kind matches at a time.
    /// </summary>
    bool OnCheckSalesItem(KindBoost typeBoost)
    {
        string level = PlayerPrefs.GetString("ITEM_SALE_BOOST");
        if (level == typeBoost.ToString())
        {
            return true;
        }
        return false;
    }

   /// <summary>
   /// Plays the click sound, opens the shared info panel and copies this entry's title and icon
   /// into it. It then overrides the icon, title or body text for each kind with localized strings.
   /// </summary>
   public void ShowInfo()
   {
       SoundManager.instance.SoundButtonClick();
       infoBoost.SetActive(true);
       InfoBoost temp = infoBoost.GetComponent<InfoBoost>();
       temp.title.text = title.text;
       temp.icon.sprite = icon.sprite;
       switch (kind_Boost)
       {
           case KindBoost.BoostTimer:
               // Numeric keys are turned into strings by appending an empty string before the
               // lookup.
               temp.textContent.text = LocalizationText.GetText(613+"");
               break;
           case KindBoost.BoostCustomer:
               temp.textContent.text = LocalizationText.GetText(614+"");
               break;
           case KindBoost.Boost1:
               temp.icon.sprite = iconType;
               temp.textContent.text = LocalizationText.GetText("ui_32");
               break;
           case KindBoost.Boost2:
               temp.icon.sprite = iconType;
               temp.textContent.text = LocalizationText.GetText("ui_30");
               break;
           case KindBoost.Boost3:
               temp.icon.sprite = iconType;
               temp.textContent.text = LocalizationText.GetText("ui_36");
               break;
           case KindBoost.BoostHeart:
               temp.title.text = LocalizationText.GetText(573+"");
               
               // For hearts, the body text is set only when the count is at the cap.
               if (GameConstan.GetHeart() == GameConstan.maxHeart)
               {
                   temp.textContent.text = LocalizationText.GetText(684+"");
               }
               break;
           case KindBoost.BoostIce:
               temp.icon.sprite = iconType;
               temp.title.text = LocalizationText.GetText("ui_88");
               // The ui_34 text is used as a format string, with GameSetting.timeStopBoost filling
               // its placeholder.
               temp.textContent.text =string.Format(LocalizationText.GetText("ui_34"), GameSetting.timeStopBoost);
               break;
           case KindBoost.BoostCake:
               temp.icon.sprite = iconType;
               temp.title.text = LocalizationText.GetText("ui_89");
               temp.textContent.text = LocalizationText.GetText("ui_38");
               break;
           case KindBoost.BoostServeFast:
               temp.icon.sprite = iconType;
               temp.title.text = LocalizationText.GetText("ui_87");
               temp.textContent.text = LocalizationText.GetText("ui_40");
               break;
           case KindBoost.TicketEndless:
               temp.icon.sprite = iconType;
               // These two strings are literals and are not passed through LocalizationText.
               temp.title.text = "TicketEndless";
               temp.textContent.text = "Buy 3 TicketEndless";
               break;
           default:
               break;
       }
   }

    /// <summary>
    /// Carries out the purchase itself rather than opening a popup. For an unlocked kind with
    /// enough gems, it grants three units, deducts the cost, refreshes this entry, any live
    /// in-level control and the top bar, plays the effect and logs analytics. When gems are short
    /// it calls GameSetting.ShowConfirmIAP(true), and locked boost kinds go to ShowLevelUnlock.
    /// </summary>
    public void ShowPopUpBuy()
    {
        string product = "";
        SoundManager.instance.SoundButtonClick();
        // Charges the truncated price from the last OnInitData. Example: whiskCost 38.25 costs 38
        // gems.
        int cost = (int)whiskCost;
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                if (PlayerPrefs.HasKey("TutorialLevel12"))
                {
                    // The gem check comes before any change, so a failed purchase leaves counts
                    // and gems as they were.
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Teflon";
                        // The count is raised and gems deducted before updateState, so the
                        // refreshed labels show both new values.
                        GameConstan.AddNumberNotFire(3);
                        GameConstan.AddGem(-cost,true);
                        updateState();
                        // Unity's bool conversion is false for a null or destroyed object, so this
                        // refresh only happens when that control exists in the loaded scene.
                        if (NotFireBoost.instance)
                        {
                            NotFireBoost.instance.Refresh();
                        }


                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }

                        Track(product);
                        EffectBuyBoost(iconEffect);
                        GameSetting.LogEvent(("Click_to_buy_boost_1"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_teflon_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                
            break;
            case KindBoost.Boost2:
                if (PlayerPrefs.HasKey("TutorialLevel6"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Organic";
                        // Same flow as Boost1, applied to the double-coin counter and the
                        // BoostDoubleCoin control.
                        GameConstan.AddNumberDoubleCoin(3);
                        GameConstan.AddGem(-cost,true);
                        updateState();
                        if (BoostDoubleCoin.instance)
                        {
                            BoostDoubleCoin.instance.Refresh();
                        }
                  
                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }
                        Track(product);
                        EffectBuyBoost(iconEffect);
                        GameSetting.LogEvent(("Click_to_buy_boost_2"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        
                        UnityAnalyticsManager.boost_store_moneymaker_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                
            break;
            
            case KindBoost.Boost3:
                if (PlayerPrefs.HasKey("TutorialLevel19"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Warp";
                        // Same flow for the fast-cook counter, with the effect started before
                        // updateState.
                        GameConstan.AddNumberFastCook(3);
                        GameConstan.AddGem(-cost,true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostFastCook.instance)
                        {
                            BoostFastCook.instance.Refresh();
                        }
                        
                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }
                        Track(product);
                        GameSetting.LogEvent(("Click_to_buy_boost_3"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_flashfry_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
           
            case KindBoost.BoostIce:
                if (PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Ice";
                        // Same flow for the stop-time counter. The BoostStopTime refresh comes
                        // after the top bar update.
                        GameConstan.AddNumberBoostStopTime(3);
                        GameConstan.AddGem(-cost,true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }
                        Track(product);
                        if (BoostStopTime.instance)
                        {
                            BoostStopTime.instance.Refresh();
                        }
                        GameSetting.LogEvent(("Click_to_buy_boost_ice"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        
                        UnityAnalyticsManager.boost_store_happyhour_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostCake:
                if (PlayerPrefs.HasKey("TutorialLevel8"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                    
                        product = "Cake";
                        // Same flow for cupcakes. Two extra controls are refreshed afterwards,
                        // DragButtonCupcake and CupcakeManage, each only if its instance exists.
                        GameConstan.AddNumberCupcake(3);
                        GameConstan.AddGem(-cost,true);
                        EffectBuyBoost(iconEffect);
                        updateState();

                        if (DragButtonCupcake.instance)
                        {
                            DragButtonCupcake.instance.UpdateStateCupcake();
                        }

                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }

                        Track(product);
                        GameSetting.LogEvent(("Click_to_buy_boost_cake"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        
                        UnityAnalyticsManager.boost_store_lollipop_clicked(cost);

                        if ((bool)CupcakeManage.intance)
                        {
                            CupcakeManage.intance.UpdateCupcake();
                        }
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                
            break;
            case KindBoost.BoostServeFast:
                if (PlayerPrefs.HasKey("TutorialBoostGroceries"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Groceries";
                        // Same flow for the serve-fast counter and the BoostServeFast control.
                        GameConstan.AddNumberBoostServeFast(3);
                        GameConstan.AddGem(-cost,true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostServeFast.instance)
                        {
                            BoostServeFast.instance.Refresh();
                        }
                        
                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }
                        Track(product);
                        GameSetting.LogEvent(("Click_to_buy_boost_groceries"), 1);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_groceries_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.TicketEndless:
                // Tickets are credited through SupportEndless rather than GameConstan. When
                // KEY_OPEN_ENDLESS is absent nothing happens here: there is no unlock panel as
                // there is for the boost kinds.
                if (PlayerPrefs.HasKey("KEY_OPEN_ENDLESS"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "TicketEndless";
                        SupportEndless.AddTicketEndless(3);
                        GameConstan.AddGem(-cost,true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostServeFast.instance)
                        {
                            BoostServeFast.instance.Refresh();
                        }
                        
                        if (TopBarMap.instance)
                        {
                            TopBarMap.instance.updateCoinGem();
                        }
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_groceries_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same gem test the purchase branches write inline: true when the balance is at least cost,
    /// including when it is exactly equal.
    /// </summary>
    bool onCheckCost(int cost)
    {
        return GameConstan.GetGem() >= cost;
    }

    /// <summary>
    /// Refills hearts for a fixed 5 gems and then re-runs OnInitData so the heart button layout
    /// matches the new count.
    /// </summary>
    public void BuyHeart()
    {
        // Returns without doing anything at the cap, matching the disabled button layout
        // OnInitData sets.
        if (GameConstan.GetHeart() == GameConstan.maxHeart)
        {
            return;
        }
        if (GameConstan.GetGem() >= 5)
        {
            GameConstan.AddHeart(GameConstan.maxHeart);
            GameConstan.AddGem(-5,true);
            TopBarMap.instance.updateHeart();
            // The gem label is written directly here rather than through updateCoinGem as the
            // boost purchases do.
            TopBarMap.instance.txtGems.text = GameConstan.GetGem() + "";
            // OnInitData re-evaluates the cap, so a refill that reaches maxHeart switches the
            // button to its disabled layout.
            OnInitData();
            GameSetting.LogEvent(("Click_to_buy_heart"), 1);
            UnityAnalyticsManager.Whisk_spending(5);
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Click handler for boost entries. It routes to ShowPopUpBuy when the kind's unlock key exists
    /// and to ShowLevelUnlock otherwise, and each callee plays one click sound. BoostHeart,
    /// TicketEndless, BoostTimer and BoostCustomer have no case, so a click on them does nothing
    /// here.
    /// </summary>
    public void ClickBoostBtn()
    {
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                if (PlayerPrefs.HasKey("TutorialLevel12"))
                {
                    
                    // ShowPopUpBuy checks the same key again, so calling it directly is gated the
                    // same way.
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost2:
                if (PlayerPrefs.HasKey("TutorialLevel6"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost3:
                if (PlayerPrefs.HasKey("TutorialLevel19"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostIce:
                if (PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostCake:
                if (PlayerPrefs.HasKey("TutorialLevel8"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostServeFast:
                if (PlayerPrefs.HasKey("TutorialBoostGroceries"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
        }
    }

    void Track(string product)
    {
        
    }
    /// <summary>
    /// Re-runs the full OnInitData refresh and then rewrites the count label. Purchases call it
    /// after the counters and gems have already changed.
    /// </summary>
    public void updateState()
    {
        OnInitData();
        imageTextBoost();
    }
    /// <summary>
    /// Writes only the owned-count label for kind_Boost. TicketEndless has no case here, so its
    /// count is refreshed only through OnInitData.
    /// </summary>
    public void imageTextBoost()
    {
              switch (kind_Boost)
        {
            case KindBoost.BoostTimer:
                break;
            case KindBoost.BoostCustomer:
                break;
            case KindBoost.Boost1:
                numberCurrent.text = string.Empty + GameConstan.GetNumberNotFire();
                break;
            case KindBoost.Boost2:
                numberCurrent.text = string.Empty + GameConstan.GetNumberDoubleCoin();
                break;
            case KindBoost.Boost3:
                numberCurrent.text = string.Empty + GameConstan.GetNumberFastCook();
                break;
            case KindBoost.BoostHeart:
                numberCurrent.text = string.Empty + GameConstan.GetHeart();
                
                break;
            case KindBoost.BoostIce:
                numberCurrent.text = string.Empty + GameConstan.GetNumberBoostStopTime();
                break;
            case KindBoost.BoostCake:
                numberCurrent.text = string.Empty + GameConstan.GetNumberCupcake();
                break;
            case KindBoost.BoostServeFast:
                numberCurrent.text = string.Empty + GameConstan.GetNumberBoostServeFast();
                break;
        }
    }
    /// <summary>
    /// Plays the click sound and fills the shared info panel with a locked-state title and body for
    /// the kind. Kinds without a case keep only the icon copied from this entry.
    /// </summary>
    public void ShowLevelUnlock()
    {
        SoundManager.instance.SoundButtonClick();
        
        infoBoost.SetActive(true);
        InfoBoost temp = infoBoost.GetComponent<InfoBoost>();
        temp.icon.sprite = icon.sprite;
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                temp.title.text = LocalizationText.GetText("ui_31");
                // The body is the ui_42 text, a space, then a number. For Boost1, Boost2, Boost3
                // and BoostCake the number matches the digits in the PlayerPrefs unlock key
                // checked elsewhere.
                temp.textContent.text = LocalizationText.GetText("ui_42") +" "+ 12;
                temp.icon.sprite = iconType;
                break;
            case KindBoost.Boost2:
                temp.title.text = LocalizationText.GetText("ui_29");
                temp.textContent.text = LocalizationText.GetText("ui_42") +" "+ 6;
                temp.icon.sprite = iconType;
                break;
            case KindBoost.Boost3:
                temp.title.text = LocalizationText.GetText("ui_35");
                temp.textContent.text = LocalizationText.GetText("ui_42") +" "+ 19;
                temp.icon.sprite = iconType;
                break;
            case KindBoost.BoostIce:
                temp.title.text = LocalizationText.GetText("ui_33");
                temp.textContent.text = LocalizationText.GetText("ui_42") +" "+ 10;
                temp.icon.sprite = iconType;
                break;
            case KindBoost.BoostCake:
                temp.title.text = LocalizationText.GetText("ui_37");
                temp.textContent.text = LocalizationText.GetText("ui_42")+" "+ 8;
                temp.icon.sprite = iconType;

                break;
            case KindBoost.BoostServeFast:
                temp.title.text = LocalizationText.GetText("ui_39");
                temp.textContent.text = LocalizationText.GetText("ui_42") +" "+ 15;
                temp.icon.sprite = iconType;

                break;
        }
    }

    /// <summary>
    /// Purchase feedback. It spawns a copy of effectFly under parentObj and pulses the owned-count
    /// label.
    /// </summary>
    public void EffectBuyBoost(GameObject parentObj)
    {

        if (UICameraHandle.Instance)
        {
            // Calls UICameraHandle's OnSetSizeCamera(true) before the effect spawns, only when
            // that instance exists.
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
        // A new copy of the effectFly prefab is made on every call and parented under parentObj.
        // Its scale is reset to one and it is activated.
        GameObject effFly = Instantiate(effectFly, Vector3.one, Quaternion.identity) as GameObject;
        effFly.transform.parent = parentObj.gameObject.transform;
        effFly.transform.localPosition = parentObj.transform.position;
        effFly.transform.localScale = Vector3.one;
        effFly.SetActive(true);
        
        // Skips the pulse while the label is already tweening, so rapid purchases do not stack
        // scale tweens on it.
        if (!LeanTween.isTweening(numberCurrent.gameObject))
        {
            // Grows the label to 1.3 over 0.2 seconds, then the completion callback shrinks it
            // back to 1 over another 0.2 seconds. setUseEstimatedTime(true) makes LeanTween run on
            // real time, so the pulse still plays when Time.timeScale is 0.
            LeanTween.scale(numberCurrent.gameObject,new Vector3(1.3f,1.3f,1f),0.2f).setUseEstimatedTime(true)
                .setOnComplete((() =>
                {
                    LeanTween.scale(numberCurrent.gameObject,Vector3.one,0.2f).setUseEstimatedTime(true);
                }));
        }
    }
    
    /// <summary>
    /// Shows the sale badge. Its text is written separately at the start of OnInitData.
    /// </summary>
    public void OnShowSales()
    {
        imgSale.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Hides the sale badge for kinds that are not the stored sale kind.
    /// </summary>
    public void OnHideSales()
    {
        imgSale.gameObject.SetActive(false);
    }
}
