/*
 * Shows an upgrade confirmation panel for one kitchen product and, when the player confirms,
 * raises that product's upgrade level. OnEnable resets the panel and plays a pop-in animation.
 * Upgrade closes the panel, picks the branch for _typeName, and checks the level cap and the coin
 * and gem balance, or the one-shot isBuyConvert pass on dragProduct; it then increments and saves
 * the level. On success it charges through GameConstan.BuyUpgrade unless the pass was used,
 * refreshes the top bar and every DragProductUpgrade4 in the scene, and plays an effect on the one
 * whose idProduct matches idProductItem. On failure it opens the conversion popup and re-enables
 * the button; Closed deactivates the object, so the next activation runs OnEnable again.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct4 : MonoBehaviour
{
    /// <summary>
    /// Selects which switch branch in Upgrade runs, and so which GameSetting level and PlayerPrefs
    /// key are raised.
    /// </summary>
    public Product_Type4 _typeName;
    /// <summary>
    /// Written only by the PanSushi, PanSoup and TeaMachine branches, as the new TimeRice, TimeSoup
    /// or TimeTea value; the other branches ignore it.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Upgrade requires the coin balance to reach _price and the gem balance to reach _priceGem
    /// together, unless dragProduct.isBuyConvert is set.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Set true by a branch only after the level was raised; the code after the switch uses it to
    /// choose between the refresh path and re-enabling the button.
    /// </summary>
    bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Compared with DragProductUpgrade4.idProduct after a purchase to find the scene item that
    /// gets the upgrade effect.
    /// </summary>
    public int idProductItem;

    [SerializeField] private GameObject buyCoin;
    [SerializeField] private GameObject buyGem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    /// <summary>
    /// Disabled at the start of Upgrade so a second tap cannot start another purchase while the
    /// panel closes.
    /// </summary>
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Supplies the one-shot isBuyConvert pass and the conversion popup that opens when funds are
    /// short.
    /// </summary>
    public DragProductUpgrade4 dragProduct;

    /// <summary>
    /// Runs on every activation, so each reopening starts from a clean state even if the last
    /// Upgrade returned early with the button still disabled.
    /// </summary>
    private void OnEnable()
    {
        buySuccessful = false;
        btnUprgade.enabled = true;
        bgBlack.SetActive(true);
        transform.localScale = Vector3.one;
        // The panel starts at zero scale so the tween below grows it into view.
        panelObject.transform.localScale = Vector3.zero;
        // Two-stage pop-in: scale to startScale with an overshooting OutBack ease, then settle to
        // realScale. SetUpdate(true) lets both stages run while Time.timeScale is zero.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }
    public void Upgrade()
    {
        // Blocks repeat taps; the failure path re-enables it, while the early-return paths leave
        // it disabled until OnEnable runs again.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int value = 0;
        // The panel starts closing before the outcome is known, so it closes whether or not the
        // purchase succeeds.
        Closed();
        // Every branch follows the same pattern: return at level 3, otherwise pay or use the pass,
        // increment and save the level, and set buySuccessful; if funds are short, open the
        // conversion popup.
        switch (_typeName)
        {
            case Product_Type4.PanSushi:
                // Level 3 is the cap; returning here skips both the charge and the post-purchase
                // refresh.
                if (GameSetting.PanSushiUp == 3)
                    return;
                // Example: coin 500, price 300, gem 10, priceGem 0 passes; coin 200 fails unless
                // isBuyConvert is set, which lets the upgrade through regardless of balance.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    // The in-memory GameSetting value and the PlayerPrefs key are updated together
                    // so the level persists across sessions.
                    GameSetting.PanSushiUp++;
                    PlayerPrefs.SetInt("PanSushiUp", GameSetting.PanSushiUp);
                    // Also stores the new rice time taken from setNew, both in PlayerPrefs and in
                    // GameSetting on the next line.
                    PlayerPrefs.SetInt("TimeRice", setNew);

                    GameSetting.TimeRice = setNew;
                    // Only a normal purchase is charged; with the pass the currency is not
                    // deducted here.
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        // Clearing the flag makes the pass good for exactly one upgrade.
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.PanSushiUp;
                }
                else
                {
                    // With funds short, buySuccessful stays false, so after the switch the button
                    // is re-enabled.
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.PanSoup:
                if (GameSetting.PanSoupUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.PanSoupUp++;
                    PlayerPrefs.SetInt("PanSoupUp", GameSetting.PanSoupUp);
                    PlayerPrefs.SetInt("SoupUp", GameSetting.SoupUp);
                    PlayerPrefs.SetInt("TimeSoup", setNew);
                    GameSetting.TimeSoup = setNew;

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.PanSoupUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.DishSushi:
                if (GameSetting.Dish_Bugger_Num == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    // When this level reaches 3 it is stored as 4 instead, so the saved
                    // DishSushiUp value jumps from 2 to 4.
                    if (GameSetting.Dish_Bugger_Num == 3)
                    {
                        GameSetting.Dish_Bugger_Num = 4;
                    }
                    PlayerPrefs.SetInt("DishSushiUp", GameSetting.Dish_Bugger_Num);
                    buySuccessful = true;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    value = GameSetting.Dish_Bugger_Num;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Rice:
                if (GameSetting.RiceUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.RiceUp++;
                    PlayerPrefs.SetInt("RiceUp", GameSetting.RiceUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.RiceUp;

                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Soup:
                if (GameSetting.SoupUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SoupUp++;
                    PlayerPrefs.SetInt("SoupUp", GameSetting.SoupUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.SoupUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Seaweed:
                if (GameSetting.SeaweedUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SeaweedUp++;
                    PlayerPrefs.SetInt("SeaweedUp", GameSetting.SeaweedUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.SeaweedUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Tuna:
                if (GameSetting.TunaUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TunaUp++;
                    PlayerPrefs.SetInt("TunaUp", GameSetting.TunaUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.TunaUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Salmon:
                if (GameSetting.SalmonUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SalmonUp++;
                    PlayerPrefs.SetInt("SalmonUp", GameSetting.SalmonUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.SalmonUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Avocado:
                if (GameSetting.AvocadoUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.AvocadoUp++;
                    PlayerPrefs.SetInt("AvocadoUp", GameSetting.AvocadoUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.AvocadoUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Wasabi:
                if (GameSetting.WasabiUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.WasabiUp++;
                    PlayerPrefs.SetInt("WasabiUp", GameSetting.WasabiUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.WasabiUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Ginger:
                if (GameSetting.GingerUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.GingerUp++;
                    PlayerPrefs.SetInt("GingerUp", GameSetting.GingerUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.GingerUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Onion:
                if (GameSetting.OnionUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.OnionUp++;
                    PlayerPrefs.SetInt("OnionUp", GameSetting.OnionUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.OnionUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.Tea:
                if (GameSetting.TeaUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TeaUp++;
                    PlayerPrefs.SetInt("TeaUp", GameSetting.TeaUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.TeaUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type4.TeaMachine:
                if (GameSetting.TeaMachineUp == 3)
                    return;

                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TeaMachineUp++;
                    PlayerPrefs.SetInt("TeaMachineUp", GameSetting.TeaMachineUp);
                    // The TeaMachine branch also writes the new tea time from setNew, in memory
                    // and in PlayerPrefs.
                    GameSetting.TimeTea = setNew;
                    PlayerPrefs.SetInt("TimeTea", setNew);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    value = GameSetting.CoffeMachineUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
        }
        // Reached after a normal break; the level-cap returns never get here.
        if (buySuccessful)
        {
			// Refreshes the displayed coin and gem totals and the top bar's upgrade state after
			// the charge.
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(3);
            // Every DragProductUpgrade4 in the scene is revisited, because a change in balance or
            // level can affect the state of items other than the one bought.
            DragProductUpgrade4[] m_DragProductUpgrade = FindObjectsOfType(typeof(DragProductUpgrade4)) as DragProductUpgrade4[];
            for (int i = 0; i < m_DragProductUpgrade.Length; i++)
            {
                // Only the item matching idProductItem gets updateGrade and the visual effect; the
                // others only refresh their state.
                if (m_DragProductUpgrade[i].idProduct == idProductItem)
                {
                    m_DragProductUpgrade[i].updateGrade();
                    GameObject goItem = m_DragProductUpgrade[i].gameObject;
                    // A Canvas with overrideSorting and sortingOrder 2 draws the item above its
                    // siblings while it animates; the delayed call below removes it.
                    goItem.AddComponent<Canvas>();
                    goItem.GetComponent<Canvas>().overrideSorting = true;
                    goItem.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect chain and is reset in the final delayed
                    // call, about 1.6 seconds later.
                    UpgradeManage.isEffectUpgrade = true;
                    // Grows the item to 1.2 over 0.3 seconds with estimated time, so it runs when
                    // the game is paused, then shrinks it back to 1 over another 0.3 seconds.
                    LeanTween.scale(goItem, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {
                        LeanTween.scale(goItem, Vector3.one, 0.3f).setOnComplete(() =>
                        {
                            // The star effect is spawned from UIUpgradeHandle's prefab only after
                            // both scale steps finish.
                            GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity) as GameObject;
                            // Parenting to the item makes the local scale and the offset of 20
                            // units upward measured in the item's own space.
                            starUpgrade.transform.parent = goItem.transform;
                            starUpgrade.transform.localScale = Vector3.one;
                            starUpgrade.transform.localPosition = new Vector3(0f, 20f, 0f);
                            starUpgrade.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                            // After one second the star and the temporary Canvas are removed and
                            // the effect flag is cleared.
                            DOVirtual.DelayedCall(1f, () =>
                            {
                                Destroy(starUpgrade);
                                Destroy(goItem.GetComponent<Canvas>());
                                UpgradeManage.isEffectUpgrade = false;
                            });
                        });
                    });

                }
                else
                {
                    // Items that were not bought refresh their state against the new balances and
                    // levels.
                    m_DragProductUpgrade[i].updateState();
                }
            }
            // Updates the recommended-upgrade display after the levels change.
            UpgradeManage.intance.updateRecomentShow();
            bgBlack.SetActive(false);
        }
        else
        {
            // On a failed purchase the button works again once the conversion popup is dealt with.
            btnUprgade.enabled = true;
        }
    }
    /// <summary>
    /// Shared by the close button and Upgrade; the panel shrinks to endScale, and only then is the
    /// whole object deactivated.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        // SetUpdate(true) lets the close animation finish while the game is paused, so
        // deactivation is not stuck waiting on timeScale.
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    /// <summary>
    /// Opens the gem purchase popup through GameSetting.
    /// </summary>
    public void gemPopupShow()
    {
        GameSetting.gemPopupShow();
    }
    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    private bool OnCaculateCoinUpgrade()
    {
        int coin = GameConstan.GetCoin();
        int gem = GameConstan.GetGem();
        int coinReduction = (gem - _priceGem) * GameConstan.exchangeRate;
        int gemReduction = (_price - coin) / GameConstan.exchangeRate;
        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else
        {
            if (coin + coinReduction >= _price)
            {
                GameConstan.BuyUpgrade(coin, gemReduction + _priceGem, true);
                return true;
            }
            return false;
        }
    }
}
