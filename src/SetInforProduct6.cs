/*
 * Runs a popup that buys one level of a single kitchen upgrade, chosen by _typeName. Showing the
 * popup scales the panel in on unscaled time. Upgrade closes the popup, then checks the level cap
 * of 3 for the chosen type. If there is enough coin and gem, it charges them through GameConstan;
 * if dragProduct has a conversion pending, it clears that flag instead of charging. Either way it
 * raises the level and saves it to GameSetting and PlayerPrefs, refreshes the top bar and every
 * productUpgrade6 row, and plays an effect on the row whose idProduct matches idProductItem.
 * Without funds it opens the conversion popup.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetInforProduct6 : MonoBehaviour
{
    /// <summary>
    /// Selects which switch branch in Upgrade runs, and so which GameSetting level field and
    /// PlayerPrefs key are changed.
    /// </summary>
    public Product_Type6 _typeName;
    /// <summary>
    /// Written to a machine timing setting when the pizza oven, cola machine or chicken machine
    /// type is upgraded; the other types ignore it.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Coin cost. Both this and _priceGem must be covered, unless a conversion purchase is pending
    /// on dragProduct.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Set only inside a successful switch branch. It is reset in OnEnable and read after the
    /// switch to choose between the success path and re-enabling the button.
    /// </summary>
    private bool buySuccessful = false;
    public Text nameItem;
    /// <summary>
    /// Matched against each productUpgrade6 entry's idProduct to find the row that receives the
    /// upgrade effect.
    /// </summary>
    public int idProductItem;
    [SerializeField]
    private GameObject buyCoin, buyGem, bgBlack, panelObject;
    public Button btnUprgade;
    /// <summary>
    /// Holds the isBuyConvert flag, which lets a purchase go through without being charged here,
    /// and shows the popup used when funds fall short.
    /// </summary>
    public DragProductUpgrade6 dragProduct;

    /// <summary>
    /// Runs each time the popup is shown. It re-enables the button that Upgrade disabled and resets
    /// the purchase state before animating the panel in.
    /// </summary>
    void OnEnable()
    {
        btnUprgade.enabled = true;

        bgBlack.SetActive(true);
        buySuccessful = false;
        transform.localScale = Vector3.one;
        // The panel starts at zero scale so the tween can grow it in two stages: an OutBack ease
        // to startScale, then a settle to realScale. SetUpdate(true) runs both stages on unscaled
        // time, so they still play when Time.timeScale is zero.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    /// <summary>
    /// Button handler. It disables the button at once so repeated taps cannot buy twice while the
    /// close animation runs.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int newLevel = 0;
        string name = string.Empty;
        // Closing starts before the purchase logic runs. The close tween deactivates the object
        // only when it finishes, so the rest of this method still runs now. Every outcome,
        // including a failed purchase, hides the popup.
        Closed();
        switch (_typeName)
        {
            case Product_Type6.OvenPizza:
                // Level 3 is the cap. Returning here skips the button re-enable at the end, so the
                // button stays disabled until OnEnable runs again.
                if (GameSetting.Square_Pan_Num == 3)
                {
                    return;
                }

                // && binds tighter than ||, so this reads as (enough coin and enough gem) or a
                // pending conversion. Example: with 500 coin, 0 gem, _price 400 and _priceGem 0,
                // the check passes. With 300 coin it fails unless isBuyConvert is set.
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Square_Pan_Num++;
                    PlayerPrefs.SetInt("OvenPizza", GameSetting.Square_Pan_Num);
                    // The oven upgrade also stores setNew as the pizza machine time, both in
                    // PlayerPrefs and in the live GameSetting value.
                    PlayerPrefs.SetInt("TimePizzaMachine", setNew);
                    GameSetting.TimePizzaMachine = setNew;
                    // A conversion purchase is not charged here. The flag is cleared so the next
                    // purchase is checked against real funds again. Every branch repeats this
                    // pattern.
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.Square_Pan_Num;
                    name = "Square Pan";
                }
                else
                {
                    // There are not enough funds and no conversion is pending, so control passes
                    // to the conversion popup and buySuccessful stays false.
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.DishPizza:
                // Same pattern as the oven branch, with its own level field and PlayerPrefs key.
                // Only the three machine types also write setNew.
                if (GameSetting.Dish_Hotdog_Num == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    PlayerPrefs.SetInt("DishPizza", GameSetting.Dish_Hotdog_Num);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.Dish_Hotdog_Num;
                    name = "Dish Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.BunPizza:
                if (GameSetting.BunPizzaUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.BunPizzaUp++;
                    PlayerPrefs.SetInt("BunPizzaUp", GameSetting.BunPizzaUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.BunPizzaUp;
                    name = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.Mozarella:
                if (GameSetting.MozarellaUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MozarellaUp++;
                    PlayerPrefs.SetInt("MozarellaUp", GameSetting.MozarellaUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.MozarellaUp;
                    name = "Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.Peppers:
                if (GameSetting.PeppersUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.PeppersUp++;
                    PlayerPrefs.SetInt("PeppersUp", GameSetting.PeppersUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.PeppersUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.Sauce:
                if (GameSetting.SauceUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SauceUp++;
                    PlayerPrefs.SetInt("SauceUp", GameSetting.SauceUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.SauceUp;
                    name = "Ketchup";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.ColaMachine:
                if (GameSetting.MSodaPizzaUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MSodaPizzaUp++;
                    PlayerPrefs.SetInt("MSodaPizzaUp", GameSetting.MSodaPizzaUp);
                    // Like the oven, the cola machine writes setNew to its time setting in both
                    // PlayerPrefs and GameSetting.
                    PlayerPrefs.SetInt("TimeSodaPizza", setNew);
                    GameSetting.TimeSodaPizza = setNew;
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.MSodaPizzaUp;
                    name = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;

            case Product_Type6.Cola:
                if (GameSetting.SodaPizzaUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SodaPizzaUp++;
                    PlayerPrefs.SetInt("SodaPizzaUp", GameSetting.SodaPizzaUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.SodaPizzaUp;
                    name = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.Mushrooms:
                if (GameSetting.MushroomsUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MushroomsUp++;
                    PlayerPrefs.SetInt("MushroomsUp", GameSetting.MushroomsUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.MushroomsUp;
                    name = "Mushrooms";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Pepperoni:
                if (GameSetting.PepperoniUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.PepperoniUp++;
                    PlayerPrefs.SetInt("PepperoniUp", GameSetting.PepperoniUp);
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.PepperoniUp;
                    name = "Pepperoni";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.ChickenMachine:
                if (GameSetting.ChickenMachineUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {

                    GameSetting.ChickenMachineUp++;
                    PlayerPrefs.SetInt("ChickenMachineUp", GameSetting.ChickenMachineUp);
                    // The chicken machine upgrade likewise stores setNew as the chicken time, in
                    // PlayerPrefs and in GameSetting.
                    PlayerPrefs.SetInt("TimeChicken", setNew);
                    GameSetting.TimeChicken = setNew;

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    newLevel = GameSetting.ChickenMachineUp;
                    name = "Machine";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type6.Chicken:
                if (GameSetting.ChickenUp == 3)
                {
                    return;
                }

                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.ChickenUp++;
                    PlayerPrefs.SetInt("ChickenUp", GameSetting.ChickenUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    newLevel = GameSetting.ChickenUp;
                    name = "Chicken";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            default:
                break;
        }
        // Success path: refresh the coin and gem display and the upgrade checks, then update every
        // row in the upgrade list.
        if (buySuccessful)
        {
            TrackEvent(name, _priceGem, _price, newLevel);
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(7);
            // Every row is visited. The row matching idProductItem gets updateGrade and the visual
            // effect; all other rows get updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade6.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade6[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade6[i].updateGrade();
                    GameObject itemUpgrade = UpgradeManage.intance.productUpgrade6[i].gameObject;
                    // A Canvas with overrideSorting and sortingOrder 2 draws the upgraded row
                    // above its neighbours during the effect. The delayed callback destroys it
                    // together with the star effect after one second.
                    itemUpgrade.AddComponent<Canvas>();
                    itemUpgrade.GetComponent<Canvas>().overrideSorting = true;
                    itemUpgrade.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true while the effect plays and is cleared in the delayed callback.
                    UpgradeManage.isEffectUpgrade = true;
                    // The first row plays the star effect at once. Any other row first pulses to
                    // 1.2 scale and back, taking 0.3 s for each stage, and then plays it.
                    if (i == 0)
                    {
                        GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                        starUpgrade.transform.parent = itemUpgrade.transform;
                        starUpgrade.transform.localScale = Vector3.one;
                        starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                        starUpgrade.SetActive(true);
                        SoundManager.instance.Sound_Open_Gift();
                        // The true argument makes the one-second delay ignore time scale, matching
                        // the unscaled tweens.
                        DOVirtual.DelayedCall(1f, () =>
                        {
                            Destroy(starUpgrade);
                            Destroy(itemUpgrade.GetComponent<Canvas>());
                            UpgradeManage.isEffectUpgrade = false;
                        }, true);
                    }
                    else
                    {
                        // The grow stage uses estimated (unscaled) time with an easeInBack ease.
                        // The star spawn sits inside the shrink stage's completion callback, so it
                        // starts only after both stages, about 0.6 s in.
                        LeanTween.scale(itemUpgrade, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                        {
                            LeanTween.scale(itemUpgrade, Vector3.one, 0.3f).setOnComplete(() =>
                            {
                                GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                                starUpgrade.transform.parent = itemUpgrade.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                DOVirtual.DelayedCall(1f, () =>
                                {
                                    Destroy(starUpgrade);
                                    Destroy(itemUpgrade.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                }, true);
                            });
                        });
                    }
                }
                else
                {
                    UpgradeManage.intance.productUpgrade6[i].updateState();
                }
            }
            // Called once, after all rows have been updated.
            UpgradeManage.intance.updateRecomentShow();
        }
        else
        {
            // Failed purchase: the button becomes usable again unless the tutorial is running, in
            // which case it stays disabled.
            if (!TutorialUpgrade.isTutorial)
                btnUprgade.enabled = true;

        }
    }

    private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }

    /// <summary>
    /// Hides the backdrop immediately and shrinks the panel to endScale on unscaled time. The whole
    /// popup is deactivated only when the shrink completes.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    public void gemPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }
    bool OnCaculateCoinUpgrade()
    {
        int cur_gamecoin = GameConstan.GetCoin();
        int cur_gamegem = GameConstan.GetGem();

        int Convert_Gem = (cur_gamegem - _priceGem) * GameConstan.exchangeRate;
        int _Convert_PriceCost = (_price - cur_gamecoin) / GameConstan.exchangeRate;

        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else if (cur_gamecoin + Convert_Gem >= _price)
        {
            GameConstan.BuyUpgrade(cur_gamecoin, _Convert_PriceCost + _priceGem, true);
            return true;
        }
        else
            return false;
    }
}
