/*
 * Runs the decoration popup for the spot type held in _typeName. On enable it animates in, lists
 * three items with prices, ownership and a check mark on the in-use slot, and shows the balances.
 * Buying charges coin and gem, or offers to cover a coin shortfall with gems. It then marks the
 * item owned, starts its wait timer in PlayerPrefs, updates the type's scene object and closes.
 * Using an item records it as the in-use image. Prices come from the static DecorateSubwayData
 * arrays, which must already hold this type's rows when the popup is enabled.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DecorateSubway : MonoBehaviour
{

    public static DecorateSubway instance;
    public Decorate_Type _typeName;
    [SerializeField] private Image imgBlack;
    /// <summary>
    /// Three item images; index i shows item i+1, and the text and group arrays below follow the
    /// same indexing.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;

    /// <summary>
    /// The parent of groupCoin[i] holds the whole price row for item i+1.
    /// </summary>
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// Four marks: slot 0 is the default look and slots 1 to 3 are the items.
    /// </summary>
    public GameObject[] check; // image button check Yes
    /// <summary>
    /// Scene objects for each type. The purchase code expects child 0 to carry the spot's
    /// ClickDecorateSubway and child 1 a CountTimeDecorate.
    /// </summary>
    public GameObject _leftCounter;

    public GameObject _rightCounter;

    public GameObject _table;

    public GameObject _flower;

    public GameObject _machine;

    private string nameImage;
    public GameObject popupBuyTime; // dang gam qua gio phai bo tien de mo hang

    public ConvertDecorate PopupConvert;

    /// <summary>
    /// Confirm button of the convert popup; its listener is rebound on every coin shortfall.
    /// </summary>
    public Button btnBuyConvert;
    private bool isLock;

    public Text txtCoin;
    public Text txtGem;

    #region khoi tao vi tri va doi mau hang


    /// <summary>
    /// Sets the static instance, resets the scale and makes the backdrop transparent. It then
    /// tweens to startScale with an overshoot and, on completion, settles at realScale while fading
    /// the backdrop in. SetUpdate(true) keeps the tweens running while Time.timeScale is zero. The
    /// list is built at once from _typeName, so that field must be set before activation.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
            });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }
    void Start()
    {
    }
    /// <summary>
    /// Hides the backdrop at once but deactivates the popup only after the shrink tween ends.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Table and Flower list images use the 'chair' and 'plant' sprite prefixes, while ownership
    /// keys and scene sprites use the data names.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateSubwayData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateSubwayData._nameTree, "plant");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateSubwayData._nameMachine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
    }

    #endregion

    #region Mua hang
    /// <summary>
    /// indexItem is 1-based: item n uses array slot n-1 and the key nameKey+n.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateSubwayData._nameCandy, _leftCounter, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateSubwayData._nameBox, _rightCounter, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateSubwayData._nameTable, _table, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateSubwayData._nameTree, _flower, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateSubwayData._nameMachine, _machine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Has three outcomes. With too few coins, it opens the convert popup offering all current
    /// coins plus gems for the gap, divided by exchangeRate with integer truncation: price 500, 320
    /// coins and rate 10 give 18 gems. With enough coins but too few gems, it opens the store
    /// prompt and stops. Otherwise it pays the listed prices and applies the purchase.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateSubwayData.PriceCoin[index - 1])
        {
            var coinConvert = GameConstan.GetCoin();
            var gemConvert = (DecorateSubwayData.PriceCoin[index - 1] - GameConstan.GetCoin()) /
                             GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Clearing the listeners first keeps only this item's purchase bound to the button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else
        {
            if (GameConstan.GetGem() < DecorateSubwayData.PriceGem[index - 1])
            {
                GameSetting.ShowConfirmIAP(true);
                IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
                return;
            }

            // From here the steps match BuySuccess, using the listed prices instead of the
            // converted amounts.
            GameConstan.AddCoin(-DecorateSubwayData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateSubwayData.PriceGem[index - 1], true);
            UnityAnalyticsManager.Coin_spending_customization(DecorateSubwayData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateSubwayData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateSubwayData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateSubwayData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(6);
            // Marks the item owned under nameKey+index, the key read by LoadInforItem and by both
            // CheckItemToUse methods.
            DecorateSubwayData.SetValues(nameKey + string.Empty + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);

            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string keyName = nameKey + string.Empty + index;

            // Stores the wait deadline as text under 'Dem6'+key, and ClickDecorateSubway treats an
            // item with this key as timed. Example: TimeWait 2 stores now plus two hours.
            PlayerPrefs.SetString("Dem6" + keyName,
                DateTime.Now.AddHours(DecorateSubwayData.TimeWait[index - 1]).ToString());

            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyName;

            obj.transform.GetChild(0).GetComponent<ClickDecorateSubway>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // Check slot i matches item i, so the bought item's mark lights and the default slot 0
            // clears.
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }
            }
            SoundManager.instance.Sound_Buy_Decorate();
            // Refreshes the ClickDecorateSubway held in its static instance, the one that ran
            // Awake last.
            ClickDecorateSubway.instance.RefeshItem();
            DecorateSubwayData.AddLevelDecorate(1);
            Close();
        }
    }

    /// <summary>
    /// Handler for the convert button. It checks both balances again at click time, since they may
    /// have changed while the popup was open, and opens the store prompt if either falls short. On
    /// success it takes the converted coin and gem amounts. It then applies the same ownership,
    /// timer and UI steps as a direct purchase.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(6);
            DecorateSubwayData.SetValues(nameKey + string.Empty + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);

            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string keyName = nameKey + string.Empty + index;

            PlayerPrefs.SetString("Dem6" + keyName,
                DateTime.Now.AddHours(DecorateSubwayData.TimeWait[index - 1]).ToString());

            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyName;

            obj.transform.GetChild(0).GetComponent<ClickDecorateSubway>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }
            }
            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateSubway.instance.RefeshItem();
            DecorateSubwayData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }


    #endregion

    #region Load Infor Item

    /// <summary>
    /// Fills the three item rows. Each price branch runs only for a zero price: no coin price shows
    /// the gem group, no gem price shows the coin group, and both zero shows the coin group
    /// labelled Free. An owned item hides its whole price row. The check mark goes on the slot
    /// equal to the stored in-use image, with 0 as the default.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + string.Empty + (i + 1));
        }

        for (int i = 0; i < 3; i++)
        {
            if (DecorateSubwayData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateSubwayData.PriceGem[i].ToString();
            }
            if (DecorateSubwayData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateSubwayData.PriceCoin[i].ToString();
            }
            if (DecorateSubwayData.PriceGem[i] == 0 && DecorateSubwayData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            if (DecorateSubwayData.GetValues(nameKey + string.Empty + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateSubwayData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
            {
                check[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// A missing name, or any exception from the lookup, returns null; callers treat null as no
    /// sprite.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out sprite);
        }
        catch (Exception)
        {
        }

        return sprite;
    }
    /// <summary>
    /// Pulses the bought item's image to 1.2 and back, taking 0.2 s each way. setUseEstimatedTime
    /// lets the pulse run while Time.timeScale is zero.
    /// </summary>
    private void ScaleImageBuyDone(Image img)
    {
        LeanTween
            .scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f)
            .setUseEstimatedTime(true)
            .setOnComplete(() =>
            {
                LeanTween
                    .scale(img.gameObject, new Vector3(1, 1, 1), 0.2f)
                    .setUseEstimatedTime(true);
            });
    }

    #endregion

    #region Onclick Use item

    /// <summary>
    /// idItem 0 restores the default look; 1 to 3 select a bought item.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateSubwayData._nameTable, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateSubwayData._nameTree, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateSubwayData._nameMachine,
                    DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Slot 0 shows sprite nameImageLoad+'0', or hides the image when there is none, and stores
    /// in-use 0. Slots 1 to 3 apply only when owned: they show that sprite, move the mark and store
    /// the slot as in use. An unowned slot changes nothing, and neither do other ids.
    /// </summary>
    void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                if (LoadSprite(nameImageLoad + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;
                }
                else
                {
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                }

                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        check[i].SetActive(true);
                        DecorateSubwayData.SetImageUse(nameKey, 0);
                    }
                    else
                    {
                        check[i].SetActive(false);
                    }
                }
                break;
            case 1:
            case 2:
            case 3:
                if (DecorateSubwayData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateSubwayData.SetImageUse(nameKey, i);
                        }
                        else
                        {
                            check[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    return;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the type's hash code plus an offset in steps of 5, chosen by the first food manager
    /// instance found in the fixed order below; returns 0 when none exists.
    /// </summary>
    int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return _typeName.GetHashCode();
        }

        if (FoodManager8.intance)
        {
            return _typeName.GetHashCode() + 5;
        }

        if (FoodManage4.instance)
        {
            return _typeName.GetHashCode() + 10;
        }

        if (FoodManage1.instance)
        {
            return _typeName.GetHashCode() + 15;
        }

        if (FoodManage2.instance)
        {
            return _typeName.GetHashCode() + 20;
        }

        if (FoodManager7.intance)
        {
            return _typeName.GetHashCode() + 25;
        }

        if (FoodManager6.instance)
        {
            return _typeName.GetHashCode() + 30;
        }

        if (FoodManager5.instance)
        {
            return _typeName.GetHashCode() + 35;
        }

        return 0;
    }
    #endregion



    /// <summary>
    /// Copies the current coin and gem balances into the header texts; called on enable.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
