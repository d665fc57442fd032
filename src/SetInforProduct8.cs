/*
 * Runs the upgrade popup for one cake shop item. OnEnable pops the panel in; Upgrade closes it,
 * charges coins and gems, raises the item's count or level in GameSetting or CakeShopData, saves
 * it and plays a reward effect on the matching upgrade tile. _typeName picks which value is
 * raised, and every type is capped at 3. When the player cannot pay, DragProductUpgrade8 shows a
 * conversion popup; its isBuyConvert flag lets a later Upgrade call succeed without charging, and
 * Upgrade clears the flag once it is used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class SetInforProduct8 : MonoBehaviour {
    /// <summary>
    /// Selects the branch of Upgrade, so it must match the item this popup was opened for.
    /// </summary>
    public Product_Type8 _typeName;
    /// <summary>
    /// New cook time saved when a pan or the cream machine is upgraded; other types ignore it.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Both prices must be covered by the current balances unless the conversion flag is set.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Set only by a successful purchase; it chooses between the reward effect and re-enabling the
    /// button.
    /// </summary>
    bool buySuccessful = false;
    public Text nameItem;
    /// <summary>
    /// Matched against each productUpgrade8 tile's idProduct to find the tile that plays the
    /// effect.
    /// </summary>
    public int idProductItem;
    [SerializeField]
    GameObject bgBlack, panelObject;
    public Button btnUprgade;
    public DragProductUpgrade8 dragProduct;
    /// <summary>
    /// Resets the popup on every show: the button is enabled again and the panel grows from zero to
    /// startScale with an overshoot, then settles at realScale. SetUpdate(true) keeps both tweens
    /// running while timeScale is 0.
    /// </summary>
    void OnEnable() {
        btnUprgade.enabled = true;
        buySuccessful = false;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }
    public void Upgrade() {
        // Disabling the button first stops a second tap from buying twice while the popup closes.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int setNumber = 0;
        // Closing comes before the purchase check, so the popup closes on every path, including
        // the early returns at the cap.
        Closed();
        // Each case follows one pattern. With VanillaUp at 2, the cap check passes, the balance or
        // flag allows the buy, VanillaUp becomes 3 and is saved under "VanillaUp", and the next
        // call returns at the cap.
        switch(_typeName) {
            case Product_Type8.PanCake: {
                // Returning here skips the final block, so the button stays disabled until
                // OnEnable enables it again.
                if(GameSetting.Round_Pan_Num == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    GameSetting.Round_Pan_Num += 1;
                    // The round pan count is saved under "PanVanillaUp", and setNew becomes both
                    // the saved and the live TimeVanilla.
                    CakeShopData.SetValues("PanVanillaUp", GameSetting.Round_Pan_Num);
                    CakeShopData.SetValues("TimeVanilla", setNew);
                    CakeShopData.TimeVanilla = setNew;
                    // With the conversion flag set no coins or gems are taken here; clearing it
                    // limits the flag to a single purchase.
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    setNumber = GameSetting.Round_Pan_Num;
                }
                else {
                    // The balances fall short and no flag is set: the conversion popup opens and
                    // buySuccessful stays false, so the button is re-enabled at the end.
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            // Same steps as PanCake for the square pan count, saved under "PanCanolli" with
            // TimeCanolli.
            case Product_Type8.PanCanolli: {
                if(GameSetting.Square_Pan_Num == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    GameSetting.Square_Pan_Num += 1;
                    CakeShopData.SetValues("PanCanolli", GameSetting.Square_Pan_Num);
                    CakeShopData.SetValues("TimeCanolli", setNew);
                    CakeShopData.TimeCanolli = setNew;
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    setNumber = GameSetting.Round_Pan_Num;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            // Dish upgrades raise only the dish count; no time value is stored.
            case Product_Type8.DishCake: {
                if(GameSetting.Dish_Bugger_Num == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    GameSetting.Dish_Bugger_Num += 1;
                    CakeShopData.SetValues("DishCakeUp", GameSetting.Dish_Bugger_Num);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = GameSetting.Dish_Bugger_Num;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.DishCanolli: {
                if(GameSetting.Dish_Hotdog_Num == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    GameSetting.Dish_Hotdog_Num += 1;
                    CakeShopData.SetValues("DishCanolliUp", GameSetting.Dish_Hotdog_Num);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = GameSetting.Dish_Hotdog_Num;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            // The ingredient levels raised from here on feed sprite keys, e.g. VanillaUp 3 makes
            // FoodManager8 load "vanilla3".
            case Product_Type8.Vanilla: {
                if(CakeShopData.VanillaUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.VanillaUp += 1;
                    CakeShopData.SetValues("VanillaUp", CakeShopData.VanillaUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.VanillaUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.Canolli: {
                if(CakeShopData.CanolliUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.CanolliUp += 1;
                    CakeShopData.SetValues("CanolliUp", CakeShopData.CanolliUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.CanolliUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.ChocolateIcing: {
                if(CakeShopData.ChocolateIcingUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.ChocolateIcingUp += 1;
                    CakeShopData.SetValues("ChocolateIcingUp", CakeShopData.ChocolateIcingUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.ChocolateIcingUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.Strawberry: {
                if(CakeShopData.StrawBerryUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.StrawBerryUp += 1;
                    CakeShopData.SetValues("StrawBerryUp", CakeShopData.StrawBerryUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.StrawBerryUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.WhiteIcing: {
                if(CakeShopData.WhiteUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.WhiteUp += 1;
                    CakeShopData.SetValues("WhiteUp", CakeShopData.WhiteUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.WhiteUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.PinkIcing: {
                if(CakeShopData.PinkUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.PinkUp += 1;
                    CakeShopData.SetValues("PinkUp", CakeShopData.PinkUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.PinkUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.ChocolateFlake: {
                if(CakeShopData.ChocolateFlakeUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.ChocolateFlakeUp += 1;
                    CakeShopData.SetValues("ChocolateFlakeUp", CakeShopData.ChocolateFlakeUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.ChocolateFlakeUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.Cream: {
                if(CakeShopData.CreamUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.CreamUp += 1;
                    CakeShopData.SetValues("CreamUp", CakeShopData.CreamUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.CreamUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            case Product_Type8.Blueburry: {
                if(CakeShopData.BlueBurryUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.BlueBurryUp += 1;
                    CakeShopData.SetValues("BlueBurryUp", CakeShopData.BlueBurryUp);
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.BlueBurryUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
            // The cream machine also saves setNew as TimeCream, and its level picks which machine
            // image FoodManager8 shows.
            case Product_Type8.CreamMachine: {
                if(CakeShopData.CreamMachineUp == 3) {
                    return;
                }
                else if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert) {
                    CakeShopData.CreamMachineUp += 1;
                    CakeShopData.SetValues("CreamMachineUp", CakeShopData.CreamMachineUp);
                    CakeShopData.SetValues("TimeCream", setNew);
                    CakeShopData.TimeCream = setNew;
                    if(!dragProduct.isBuyConvert) {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else {
                        dragProduct.isBuyConvert = false;
                    }
                    setNumber = CakeShopData.CreamMachineUp;
                    buySuccessful = true;
                }
                else {
                    dragProduct.ShowConvertPopup();
                }
                break;
            }
        }
        //Tracking Analytic
        //Upgrade_made
        if(buySuccessful) {
            // Success refreshes the top bar, records one upgrade analytics event, then updates
            // every upgrade tile.
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(2);//Analytic
            // The tile with the matching idProduct gets its new grade and the effect; every other
            // tile only refreshes its state.
            for(int i = 0; i < UpgradeManage.intance.productUpgrade8.Length; i++) {
                if(UpgradeManage.intance.productUpgrade8[i].idProduct == idProductItem) {
                    UpgradeManage.intance.productUpgrade8[i].updateGrade();
                    GameObject item = UpgradeManage.intance.productUpgrade8[i].gameObject;
                    // A temporary Canvas with override sorting order 2 draws the tile above its
                    // neighbours while it animates; it is destroyed when the effect ends.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // isEffectUpgrade stays true for the whole effect, about 0.3 + 0.3 + 1.0
                    // seconds, and is cleared in the last callback.
                    UpgradeManage.isEffectUpgrade = true;
                    // The tile grows to 1.2 over 0.3 seconds with easeInBack and shrinks back over
                    // 0.3; a star effect then sits 20 units above its centre.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
                        LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(() => {
                            GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                            // Assigning transform.parent keeps world scale, so the effect's local
                            // scale is reset to one afterwards.
                            starUpgrade.transform.parent = item.transform;
                            starUpgrade.transform.localScale = Vector3.one;
                            starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                            starUpgrade.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                            // After one second the star, the temporary Canvas and the effect flag
                            // are all removed together.
                            DOVirtual.DelayedCall(1.0f, () => {
                                Destroy(starUpgrade);
                                Destroy(item.GetComponent<Canvas>());
                                UpgradeManage.isEffectUpgrade = false;
                            });
                        });
                    });
                }
                else {
                    UpgradeManage.intance.productUpgrade8[i].updateState();
                }
            }
            // Runs once, after all tiles have updated, so the recommendation sees the new levels.
            UpgradeManage.intance.updateRecomentShow();
        }
        else {
            // A failed purchase re-enables the button so the player can try again after converting
            // currency.
            btnUprgade.enabled = true;
        }
    }
    /// <summary>
    /// Hides the dark background at once, shrinks the panel to endScale and deactivates the object
    /// when that tween ends, so the next activation runs OnEnable again.
    /// </summary>
    public void Closed() {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    public void gemPopupShow() {
        GameSetting.gemPopupShow();
    }
    public void coinsPopupShow() {
        GameSetting.gemPopupShow();
    }
    bool OnCaculateCoinUpgrade() {
        int coin = GameConstan.GetCoin();
        int gem = GameConstan.GetGem();
        int gemConvertCoin = (gem - _priceGem) * GameConstan.exchangeRate;
        int coinNeedConvert = (_price - coin) / GameConstan.exchangeRate;

        if(GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        if(coin + gemConvertCoin >= _price) {
            GameConstan.BuyUpgrade(coin, coinNeedConvert + _priceGem, true);
            return true;
        }

        return false;
    }
}
