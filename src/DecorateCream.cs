/*
 * Drives the purchase popup for one decoration category, which is chosen by _typeName as set by
 * the clicked ClickDecorateCream. On enable it animates in, then fills three item cards from the
 * DecorateCreamData price arrays that the slot loaded just before, plus ownership flags and the
 * chosen image. Buying charges coins and gems; when coins fall short, a convert popup offers to
 * pay the shortfall in gems. A completed purchase records ownership and a "Dem9" finish-time entry
 * in PlayerPrefs, updates the scene object and its countdown child, refreshes
 * ClickDecorateCream.instance, and closes the popup. Using an owned item swaps the scene object's
 * sprite and stores the choice through SetImageUse.
 */
using System;
using DG.Tweening;
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DecorateCream : MonoBehaviour
{
    public static DecorateCream instance;
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// Card arrays are indexed 0 to 2 for items 1 to 3, while check is indexed 0 to 3, where 0 is
    /// the default look.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    public GameObject[] check;

    /// <summary>
    /// Scene objects per category; the code expects child 0 to hold a ClickDecorateCream and child
    /// 1 a CountTimeDecorate.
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

    public Text txtCoin;
    public Text txtGem;
    bool isLock;
    /// <summary>
    /// Resets scale and makes the dim image fully transparent, pops the panel to startScale, then
    /// settles it to realScale while fading the dim in. SetUpdate(true) keeps the tweens running
    /// when time scale is 0.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
       SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {

    }

    /// <summary>
    /// The dim hides at once; the panel deactivates only after the scale-out tween completes.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Table, Flower and Machine use different sprite prefixes from their value keys ("chair",
    /// "flow", "pic").
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateCreamData._nameCandy, DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateCreamData._nameAnimal, DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateCreamData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateCreamData._nameFlower, "flow");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateCreamData._namePicture, "pic");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// indexItem is 1-based: item 1 reads price slot 0.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateCreamData._nameCandy, _leftCounter, DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateCreamData._nameAnimal, _rightCounter, DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateCreamData._nameTable, _table, DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateCreamData._nameFlower, _flower, DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateCreamData._namePicture, _machine, DecorateCreamData._namePicture);
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    
    /// <summary>
    /// There are three outcomes. If coins are short, the convert popup opens. If coins are enough
    /// but gems are short, the IAP store opens. Otherwise the item is bought directly.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateCreamData.PriceCoin[index - 1])
        {
            // The offer spends all current coins plus the shortfall divided by exchangeRate, using
            // integer division. For example, a price of 500 with 320 coins and a rate of 10 gives
            // 18 gems.
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateCreamData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Listeners are cleared first so only the latest item's purchase runs on the convert
            // button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                BuySuccess(index, nameKey, obj, nameImage,coinConvert,gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateCreamData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            GameConstan.AddCoin(-DecorateCreamData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateCreamData.PriceGem[index - 1], true);
            UnityAnalyticsManager.Coin_spending_customization(DecorateCreamData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateCreamData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateCreamData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateCreamData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(2);
            // Ownership is stored under nameKey + index with the value 1, which the refresh and
            // bonus checks test for above 0.
            DecorateCreamData.SetValues(nameKey + string.Empty + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite((nameImage + string.Empty + index));
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string nameTimeSaveInKey = nameKey + string.Empty + index;
            // The finish time is stored as a string under the "Dem9" key, with TimeWait read as
            // hours. For example, a TimeWait of 2 finishes two hours from now. The countdown child
            // is pointed at the same key name.
            PlayerPrefs.SetString("Dem9" + nameTimeSaveInKey, DateTime.Now.AddHours(DecorateCreamData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameTimeSaveInKey;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCream>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // Marks check[index], where index is the 1-based item number.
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
            // Refreshes the static slot, which redraws the scene and re-runs the bonus check
            // unless it is locked.
            ClickDecorateCream.instance.RefeshItem();
            DecorateCreamData.AddLevelDecorate(1);
            Close();
        }
    }

    /// <summary>
    /// Balances are checked again at click time, because they may have changed since the offer was
    /// shown. If they are now too low, the IAP prompt opens instead.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage,int coin,int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(2);
            DecorateCreamData.SetValues(nameKey + string.Empty + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string nameTimeSaveInKey = nameKey + string.Empty + index;
            PlayerPrefs.SetString("Dem9" + nameTimeSaveInKey, DateTime.Now.AddHours(DecorateCreamData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameTimeSaveInKey;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCream>().SetPositionButtonDecorate();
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
            ClickDecorateCream.instance.RefeshItem();
           DecorateCreamData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Fills the three cards: sprites nameImage + 1 to 3 first, then price groups by which price is
    /// zero.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int j = 0; j < 3; j++)
        {
            ListImageItem[j].sprite = LoadSprite((nameImage + string.Empty + (j + 1)));
        }
        for (int i = 0; i < 3; i++)
        {
            // A zero coin price shows the gem group, and a zero gem price shows the coin group.
            // When both are zero, all three checks run: the third re-shows the coin group,
            // labelled "Free", while the gem group stays visible from the first.
            if (DecorateCreamData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateCreamData.PriceGem[i].ToString();
            }
            if (DecorateCreamData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateCreamData.PriceCoin[i].ToString();
            }
            if (DecorateCreamData.PriceGem[i] == 0 && DecorateCreamData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide the card's price area.
            if (DecorateCreamData.GetValues(nameKey + string.Empty + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Ticks the check matching the stored chosen image, where 0 is the default look.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateCreamData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
            {
                check[i].SetActive(false);
            }
        }
    }

    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listCream.TryGetValue(name, out sprite);
        }
        catch (Exception)
        { }
        return sprite;
    }
    /// <summary>
    /// Scales the image to 1.2 over 0.2 s and back to 1 over 0.2 s, using estimated time so the pop
    /// still plays when time scale is 0.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true);
        });
    }

    /// <summary>
    /// idItem runs 0 to 3, where 0 means the default look.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateCreamData._nameCandy, DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateCreamData._nameAnimal, DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateCreamData._nameTable, DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateCreamData._nameFlower, DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateCreamData._namePicture, DecorateCreamData._namePicture);
                break;
            default:
                break;
        }
    }
    
    void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        // Case 0 restores the "0" sprite, or hides the Image when no such sprite exists, and
        // stores choice 0. Cases 1 to 3 apply only to owned items; an unowned pick returns with
        // nothing changed. Other ids are ignored.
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
                        DecorateCreamData.SetImageUse(nameKey, 0);
                    }
                    else
                        check[i].SetActive(false);
                }
                break;
            case 1:
            case 2:
            case 3:
                if (DecorateCreamData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateCreamData.SetImageUse(nameKey, i);
                        }
                        else
                            check[i].SetActive(false);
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
    /// Returns the category enum's hash code plus an offset of 5 per food manager, taken from the
    /// first one whose instance tests true in the order below; with none present it returns 0. For
    /// example, a category value of 2 with FoodManage4 present gives 12.
    /// </summary>
    int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return _typeName.GetHashCode();
        }
        else if (FoodManager8.intance)
        {
            return _typeName.GetHashCode() + 5;
        }
        else if (FoodManage4.instance)
        {
            return _typeName.GetHashCode() + 10;
        }
        else if (FoodManage1.instance)
        {
            return _typeName.GetHashCode() + 15;
        }
        else if (FoodManage2.instance)
        {
            return _typeName.GetHashCode() + 20;
        }
        else if (FoodManager7.intance)
        {
            return _typeName.GetHashCode() + 25;
        }
        else if (FoodManager6.instance)
        {
            return _typeName.GetHashCode() + 30;
        }
        else if (FoodManager5.instance)
        {
            return _typeName.GetHashCode() + 35;
        }
        return 0;
    }

    /// <summary>
    /// Shows the current coin and gem balances from GameConstan.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
