/*
 * Runs the decoration purchase popup for the category stored in _typeName. On enable it animates
 * in, fills three item slots with thumbnails and prices from the DecorateDonutData arrays that
 * ClickDecorateDonut filled just before opening it, and shows the coin and gem balances. Buying
 * goes through ClickBuyItem to CheckPriceItem, which pays directly, offers a coin-plus-gem
 * conversion through a second popup, or opens the in-app purchase prompt. A completed purchase
 * marks the item owned, starts its wait timer in PlayerPrefs, shows it on the scene object and
 * closes the popup. ClickUseItem switches which owned item is displayed.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class DecorateDonut : MonoBehaviour {

    public static DecorateDonut instance;
    /// <summary>
    /// Category for the current opening; ClickDecorateDonut sets it before activation, and the
    /// switches here read it.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// Per-item arrays are indexed 0..2 for items 1..3, while check has four entries, with entry 0
    /// for the default item 0.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    public GameObject[] check;
    /// <summary>
    /// Scene objects that show the chosen decoration; a purchase expects child 0 to hold
    /// ClickDecorateDonut and child 1 a CountTimeDecorate.
    /// </summary>
    public GameObject _leftCounter;
    public GameObject _rightCounter;
    public GameObject _table;
    public GameObject _flower;
    public GameObject _machine;
    string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    bool isLock;
    public Text txtCoin;
    public Text txtGem;
    /// <summary>
    /// Scales the panel from one to startScale with an overshoot ease, then to realScale while the
    /// dark overlay fades in from zero. SetUpdate(true) keeps the tweens running independently of
    /// Time.timeScale. The list and balances are rebuilt on every opening.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        this.transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        this.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            this.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();

    }
    // Use this for initialization
    void Start ()
    {
    }
    /// <summary>
    /// The overlay hides at once, but the panel is deactivated only after the shrink finishes, so
    /// the next activation runs OnEnable again.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    /// <summary>
    /// Table and Flower thumbnails use the prefixes chair and plant, while the scene sprites use
    /// the category key.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateDonutData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateDonutData._nameTree, "plant");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// indexItem is the 1-based item number.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateDonutData._nameCandy, _leftCounter, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateDonutData._nameTable, _table, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateDonutData._nameTree, _flower, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateDonutData._nameAnimal, _machine, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }

        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Pays for item index, which is 1-based. With too few coins it opens the conversion popup;
    /// with enough coins but too few gems it opens the purchase prompt; otherwise it deducts both
    /// prices and completes the purchase. Example, assuming an exchangeRate of 10: a 500-coin price
    /// with 200 held gives coinConvert 200 and gemConvert (500 - 200) / 10 = 30, with integer
    /// division dropping any remainder.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateDonutData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateDonutData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;

            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();

            // Listeners are cleared first so only the latest offer runs when the button is
            // pressed.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                // BuySuccess re-checks the balances at press time, because they may have changed
                // while the popup was open.
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateDonutData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP();
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            GameConstan.AddCoin(-DecorateDonutData.PriceCoin[index - 1]);
            GameConstan.AddGem(-DecorateDonutData.PriceGem[index - 1]);

            UnityAnalyticsManager.Coin_spending_customization(DecorateDonutData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateDonutData.PriceGem[index - 1]);

            UnityAnalyticsManager.Coin_spending(DecorateDonutData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateDonutData.PriceGem[index - 1]);

            UnityAnalyticsManager.Decoration_made(5); //donut

            // Marks item key + index as owned, the value that ClickDecorateDonut and LoadInforItem
            // test.
            DecorateDonutData.SetValues(nameKey + "" + (index), 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + (index));
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string keyTime = nameKey + "" + (index);
            // The wait ends TimeWait hours from now and is stored as a DateTime string;
            // ClickDecorateDonut finds running timers by this "Dem5" prefix. Example: TimeWait 2
            // stores the time two hours ahead.
            PlayerPrefs.SetString("Dem5" + keyTime, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyTime;
            obj.transform.GetChild(0).GetComponent<ClickDecorateDonut>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // check[index] is the bought item, because entry 0 belongs to the default item.
            for (int k = 0; k < 4; k++)
            {
                if (k == index)
                {
                    check[k].SetActive(true);
                }
                else
                {
                    check[k].SetActive(false);
                }
            }
            SoundManager.instance.Sound_Buy_Decorate();
            // Refreshes the slot through the static instance so its picture and bonuses follow the
            // new ownership.
            ClickDecorateDonut.instance.RefeshItem();
            DecorateDonutData.AddLevelDecorate(1);
            Close();
        }
    }
    /// <summary>
    /// Completes a converted purchase by spending exactly the quoted coin and gem amounts, if both
    /// are still held; otherwise it opens the purchase prompt. The completion steps match the
    /// direct branch of CheckPriceItem.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin);
            GameConstan.AddGem(-gem);

            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);

            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);

            UnityAnalyticsManager.Decoration_made(5); //donut

            DecorateDonutData.SetValues(nameKey + "" + (index), 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + (index));
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string keyTime = nameKey + "" + (index);
            PlayerPrefs.SetString("Dem5" + keyTime, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyTime;
            obj.transform.GetChild(0).GetComponent<ClickDecorateDonut>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int k = 0; k < 4; k++)
            {
                if (k == index)
                {
                    check[k].SetActive(true);
                }
                else
                {
                    check[k].SetActive(false);
                }
            }
            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateDonut.instance.RefeshItem();
            DecorateDonutData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP();
        }
    }
    /// <summary>
    /// Fills the three slots with thumbnails nameImage + 1..3, then sets the price groups. A zero
    /// coin price shows only gems, a zero gem price only coins, and both zero shows coins with
    /// Free. When both prices are above zero none of these branches runs, so the groups keep their
    /// previous state. An owned item hides its whole price group. The check mark goes on the item
    /// GetImageUse reports, with 0 meaning the default.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            if (DecorateDonutData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateDonutData.PriceGem[i] + "";
            }
            if (DecorateDonutData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateDonutData.PriceCoin[i] + "";
            }
            if (DecorateDonutData.PriceGem[i] == 0 && DecorateDonutData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            if (DecorateDonutData.GetValues(nameKey + "" + (i + 1)) > 0)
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
            if (i == DecorateDonutData.GetImageUse(nameKey))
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
    /// Uses the same dictionary lookup as ClickDecorateDonut and returns null when the name is
    /// absent.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out sprite);
        }
        catch (Exception e)
        {
        }
        return sprite;
    }
    /// <summary>
    /// Pops the image to 1.2 times its size over 0.2 seconds and back to 1 over another 0.2;
    /// estimated time keeps it moving when the game's time scale is changed.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), .2f).setUseEstimatedTime(true).setOnComplete(() => {
            LeanTween.scale(img.gameObject, new Vector3(1, 1, 1), .2f).setUseEstimatedTime(true);
        });

    }
    /// <summary>
    /// idItem is 0 for the default look or 1..3 for an item; the call picks the scene object and
    /// key for the current category.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateDonutData._nameTable, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateDonutData._nameTree, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Item 0 is always allowed: it shows sprite name + "0", or hides the image when no such sprite
    /// exists, and records 0 as in use. Items 1 to 3 apply only when owned, setting the sprite, the
    /// check mark and the in-use value. An unowned item or any other id changes nothing.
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
                        DecorateDonutData.SetImageUse(nameKey, 0);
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
                if (DecorateDonutData.GetValues(nameKey + "" + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateDonutData.SetImageUse(nameKey, i);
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
    /// Returns the category number offset by 5 for the first non-null manager instance in this
    /// order, or 0 when none is set. Example: if only FoodManage4.instance is set and _typeName is
    /// 2 as an int, the result is 12.
    /// </summary>
    private int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return (int)_typeName;
        }
        if (FoodManager8.intance)
        {
            return (int)_typeName + 5;
        }
        if (FoodManage4.instance)
        {
            return (int)_typeName + 10;
        }
        if (FoodManage1.instance)
        {
            return (int)_typeName + 15;
        }
        if (FoodManage2.instance)
        {
            return (int)_typeName + 20;
        }
        if (FoodManager7.intance)
        {
            return (int)_typeName + 25;
        }
        if (FoodManager6.instance)
        {
            return (int)_typeName + 30;
        }
        if (FoodManager5.instance)
        {
            return (int)_typeName + 35;
        }
        return 0;
    }
    /// <summary>
    /// Shows the current balances; OnEnable calls it so the labels match at each opening.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
