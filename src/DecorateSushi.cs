/*
 * Runs the shop panel for one sushi-restaurant decoration slot, chosen by _typeName. It lists
 * three items with their prices and ownership, buys one, and picks which owned item or the default
 * look (id 0) is shown. OnEnable animates the panel in and fills the list through CreatListItem
 * and LoadInforItem. Button handlers ClickBuyItem and ClickUseItem map the slot to its key name
 * and scene object, then hand off to CheckPriceItem, BuySuccess or CheckItemToUse. Ownership and
 * the chosen look persist in PlayerPrefs through DecorateSushiData, and sprites are looked up in
 * GameSetting.listSushi by base name plus item number.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DecorateSushi : MonoBehaviour
{
    public static DecorateSushi instance;

    /// <summary>
    /// Every switch in this class maps this value to a DecorateSushiData base name and to one of
    /// the five slot objects below.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// The image and price arrays are indexed by item number minus one (0..2). The check array has
    /// four entries: check[0] marks the default look and check[n] marks item n.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    public GameObject[] check;
    /// <summary>
    /// Each slot object needs an Image. Purchase code also reaches its children by index: child 0
    /// must carry ClickDecorateSushi and child 1 must carry CountTimeDecorate.
    /// </summary>
    public GameObject _leftCounter;
    public GameObject _rightCounter;
    public GameObject _table;
    public GameObject _flower;
    public GameObject _machine;
    private string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    private bool isLock;
    public Text txtCoin;
    public Text txtGem;
    private void OnEnable()
    {

        instance = this;
        // Resets scale and makes the overlay transparent, so a panel reopened after Close starts
        // from the same state.
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack,0);
        // Pops to startScale with OutBack, then settles to realScale while the overlay fades in.
        // SetUpdate(true) keeps these tweens running while Time.timeScale is 0.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate<Tweener>(true).OnComplete(delegate
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate<Tweener>(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate<Tweener>(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {
    }


    public void Close()
    {
        // The overlay disappears at once, but the GameObject is deactivated only when the shrink
        // finishes.
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate<Tweener>(true).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// For Table, the thumbnails use sprites named chair1..chair3. Ownership keys and the placed
    /// object use _nameTable instead.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateSushiData._nameTree, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateSushiData._nameChar, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateSushiData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateSushiData._namePlant, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateSushiData._namePicture, DecorateSushiData._namePicture);
                break;
        }
    }

    /// <summary>
    /// indexItem is the 1-based item number (1..3), so the price arrays are read at indexItem - 1.
    /// The click sound plays whatever the outcome.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateSushiData._nameTree, _leftCounter, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateSushiData._nameChar, _rightCounter, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateSushiData._nameTable, _table, DecorateSushiData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateSushiData._namePlant, _flower, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateSushiData._namePicture, _machine, DecorateSushiData._namePicture);
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// There are three outcomes. Too few coins opens a conversion offer. Enough coins but too few
    /// gems opens the in-app purchase prompt. Otherwise both prices are paid and the item is
    /// applied at once.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateSushiData.PriceCoin[index - 1])
        {
            // Worked example: price 500, balance 320 and exchangeRate 10 give coinConvert 320 and
            // gemConvert (500 - 320) / 10 = 18. Integer division drops the remainder, so a gap of
            // 185 also gives 18.
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateSushiData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Clearing old listeners stops an earlier quote from also firing on the same button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateSushiData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // Both prices are deducted even when one of them is zero. UnityAnalyticsManager
            // receives the same amounts as customization spending and as total spending.
            GameConstan.AddCoin(-DecorateSushiData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateSushiData.PriceGem[index - 1], true);
            UnityAnalyticsManager.Coin_spending_customization(DecorateSushiData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateSushiData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateSushiData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateSushiData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(3);
            // Records ownership under the key plus the number, e.g. tree2. LoadInforItem and
            // CheckItemToUse read this flag later.
            DecorateSushiData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string nameKeySave = nameKey + "" + index;
            // Saves when the wait ends, now plus TimeWait hours, as a DateTime string under
            // KEY_TIME_WAIT plus the key. The countdown child is given the same key.
            PlayerPrefs.SetString(DecorateSushiData.KEY_TIME_WAIT + nameKeySave, DateTime.Now.AddHours(DecorateSushiData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKeySave;
            obj.transform.GetChild(0).GetComponent<ClickDecorateSushi>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);

            // Lights check[index] for the bought item and clears the rest, including the default
            // marker.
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
            ClickDecorateSushi.instance.RefeshItem();
            // Raises the decoration level by one, which also refreshes the decorate UI and
            // achievements, and then closes the panel.
            DecorateSushiData.AddLevelDecorate(1);
            Close();
        }
    }

    /// <summary>
    /// Completes a converted purchase by paying the quoted amounts instead of the list prices, then
    /// applies the item the same way CheckPriceItem does. If the balances no longer cover either
    /// amount when the button is pressed, it shows the in-app purchase prompt instead.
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
            UnityAnalyticsManager.Decoration_made(3);
            DecorateSushiData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string nameKeySave = nameKey + "" + index;
            PlayerPrefs.SetString(DecorateSushiData.KEY_TIME_WAIT + nameKeySave, DateTime.Now.AddHours(DecorateSushiData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKeySave;
            obj.transform.GetChild(0).GetComponent<ClickDecorateSushi>().SetPositionButtonDecorate();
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
            ClickDecorateSushi.instance.RefeshItem();
            DecorateSushiData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Both nameKey and nameImage get the 1-based item number appended. nameKey forms ownership
    /// keys and nameImage forms sprite names.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // These rules run in order, so later ones override earlier ones. A zero coin price
            // shows only gems, and a zero gem price shows only coins. When both are zero, the coin
            // group reads Free. When both are non-zero, no rule applies and the groups keep their
            // previous state.
            if (DecorateSushiData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateSushiData.PriceGem[i].ToString();
            }
            if (DecorateSushiData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateSushiData.PriceCoin[i].ToString();
            }
            if (DecorateSushiData.PriceGem[i] == 0 && DecorateSushiData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide their whole price panel, which is the parent of the coin group.
            if (DecorateSushiData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // GetImageUse returns 0 when nothing has been chosen, so check[0] is lit in that case.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateSushiData.GetImageUse(nameKey))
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
    /// An unknown name returns null. Any exception from the lookup, such as a null key, is
    /// swallowed and also returns null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listSushi.TryGetValue(name, out sprite);
        }
        catch (Exception)
        {
        }
        return sprite;
    }
    private void ScaleImageBuyDone(Image img)
    {
        // Grows the image to 1.2 and back over 0.2 s each way. Estimated time makes LeanTween
        // ignore Time.timeScale.
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }

    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateSushiData._nameTree, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateSushiData._nameChar, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateSushiData._nameTable, DecorateSushiData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateSushiData._namePlant, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateSushiData._namePicture, DecorateSushiData._namePicture);
                break;
        }
    }

    /// <summary>
    /// Id 0 always applies: it uses the sprite named base plus 0, or disables the Image when that
    /// sprite is missing. Ids 1..3 apply only to owned items; an unowned id returns without
    /// changing anything. Each applied choice is saved with SetImageUse.
    /// </summary>
    private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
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
                        DecorateSushiData.SetImageUse(nameKey, 0);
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
                if (DecorateSushiData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateSushiData.SetImageUse(nameKey, i);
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
        }
    }

    /// <summary>
    /// The first live manager, in the order checked, adds an offset of 0, 5, 10 and so on up to 35
    /// to the slot's enum value. For example, with only FoodManage4.instance live, a slot valued 2
    /// yields 12. With no live manager the result is 0.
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

    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
