/*
 * Runs the decoration shop popup for one slot type. It lists three items with prices taken from
 * DecorateCakeData and lets the player buy one with coins and gems or through a coin-to-gem
 * conversion popup. It also lets the player pick which owned item the slot shows.
 * ClickDecorateCake sets _typeName before activating the popup, and OnEnable then animates the
 * popup in and builds the list. A purchase saves ownership and a countdown deadline in
 * PlayerPrefs, updates the scene slot object, refreshes ClickDecorateCake.instance and raises the
 * decoration level before closing. Items are indexes 1 to 3 and 0 is the default look, so the
 * arrays use index - 1 while check uses index directly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class DecorateCake : MonoBehaviour
{
    public static DecorateCake instance;
    public Decorate_Type _typeName;

    [SerializeField]
    Image imgBlack;

    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    public GameObject[] check;
    public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
    string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    public Text txtCoin, txtGem;
    bool isLock;
    /// <summary>
    /// Resets the scale and makes the dark overlay transparent. It then pops the panel to
    /// startScale with an overshoot and settles it at realScale while fading the overlay in.
    /// SetUpdate(true) runs these tweens on unscaled time, so they play even when timeScale pauses
    /// the game.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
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
    /// Hides the overlay at once, shrinks the panel, and deactivates the object only when the tween
    /// completes.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    /// <summary>
    /// The thumbnail sprite prefixes differ from those used for the placed slot objects: chair,
    /// flow and pic here, against table, flower and picture in ClickBuyItem.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateCakeData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateCakeData._nameFlower, "flow");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateCakeData._nameMachine, "pic");
                break;
            default:
                break;
        }
       
        
    }
    /// <summary>
    /// indexItem runs from 1 to 3 and indexes the price arrays as indexItem - 1.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem,DecorateCakeData._nameCrown, _leftCounter, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateCakeData._nameBag, _rightCounter, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateCakeData._nameTable, _table, "table");
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateCakeData._nameFlower, _flower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateCakeData._nameMachine, _machine, "picture");
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Buys item index (1 to 3) of category nameKey and places it on obj, the slot object in the
    /// scene. Coins are checked before gems, so a coin shortfall always leads to the conversion
    /// offer even when gems are also short.
    /// </summary>
    public void CheckPriceItem(int index,string nameKey, GameObject obj, string nameImage)
    {


        if (GameConstan.GetCoin() < DecorateCakeData.PriceCoin[index - 1])
        {

            // The conversion spends every current coin plus enough gems for the rest, by integer
            // division. For example, price 500, 320 coins and an exchange rate of 50 give (500 -
            // 320) / 50 = 3 gems. The button's listeners are cleared first, so a click buys only
            // the item offered last.
            int coin = GameConstan.GetCoin();
            int gem = (DecorateCakeData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coin.ToString();
            PopupConvert.txtGem.text = gem.ToString();

            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() => {
                BuySuccess(index, nameKey, obj, nameImage, coin, gem);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateCakeData.PriceGem[index - 1])
        {
            // Having enough coins but too few gems opens the store confirmation.
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // Direct purchase: both prices are subtracted and reported, and ownership is saved
            // under nameKey + index. A deadline TimeWait hours from now is saved under "Dem2" +
            // nameKey + index, the key ClickDecorateCake scans for countdowns. On the slot object,
            // child 1 gets the countdown and child 0 is the tap target, which
            // SetPositionButtonDecorate moves.
            GameConstan.AddCoin(-(DecorateCakeData.PriceCoin[index - 1]), true);
            GameConstan.AddGem(-DecorateCakeData.PriceGem[index - 1], true);
            UnityAnalyticsManager.Coin_spending_customization(DecorateCakeData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateCakeData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateCakeData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateCakeData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(2);
            DecorateCakeData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string dem = nameKey + "" + index;
            PlayerPrefs.SetString("Dem2" + dem, System.DateTime.Now.AddHours(DecorateCakeData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = dem;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCake>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // Marks only check[index]. Because check[0] stands for the default look, item 1 lights
            // check[1].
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
            // Refreshes the slot through the static instance, then adds one decoration level
            // before closing.
            ClickDecorateCake.instance.RefeshItem();
            DecorateCakeData.AddLevelDecorate(1);
            Close();
        }
    }
    /// <summary>
    /// Completes a conversion purchase with the coin and gem amounts fixed when the offer was made.
    /// Balances are tested again at click time; if either is short, the store confirmation opens
    /// and nothing is spent. The remaining steps match the direct-purchase branch of
    /// CheckPriceItem.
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
            UnityAnalyticsManager.Decoration_made(2);
            DecorateCakeData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string dem = nameKey + "" + index;
            PlayerPrefs.SetString("Dem2" + dem, System.DateTime.Now.AddHours(DecorateCakeData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = dem;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCake>().SetPositionButtonDecorate();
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
            ClickDecorateCake.instance.RefeshItem();
            DecorateCakeData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }
    /// <summary>
    /// Fills the three item cells from DecorateCakeData, which ClickDecorateCake.LoadPriceItem
    /// loads before this popup opens.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // Zero coins shows the gem price, zero gems shows the coin price, and both zero shows
            // "Free" in the coin group. When both prices are nonzero, none of these branches runs
            // and the groups keep whatever state they had.
            if (DecorateCakeData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateCakeData.PriceGem[i] + "";
            }
            if (DecorateCakeData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateCakeData.PriceCoin[i] + "";
            }
            if (DecorateCakeData.PriceGem[i] == 0 && DecorateCakeData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide their whole price area.
            if (DecorateCakeData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Marks the in-use choice, 0 to 3, where 0 means the default look.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateCakeData.GetImageUse(nameKey))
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
        Sprite image = null;

        try
        {
            GameSetting.listCake.TryGetValue(name, out image);
        }
        catch (System.Exception)
        {
        }
        return image;
    }
    /// <summary>
    /// Pulses the image to 1.2 scale and back, 0.2 s each way. Estimated time keeps the pulse
    /// running on unscaled time.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() => {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }
    /// <summary>
    /// idItem 0 restores the default look; 1 to 3 select an owned item.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateCakeData._nameTable, "table");
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateCakeData._nameFlower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateCakeData._nameMachine, "picture");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Case 0 shows the prefix + "0" sprite when GameSetting.listCake has one, hides the image
    /// otherwise, and always stores 0 as in use. Cases 1 to 3 do nothing unless the item is owned.
    /// Then the sprite is shown, the check moves and the choice is stored, which
    /// ClickDecorateCake.CheckItemToUse later reads through GetImageUse.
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
                        DecorateCakeData.SetImageUse(nameKey, 0);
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
                if (DecorateCakeData.GetValues(nameKey+ id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateCakeData.SetImageUse(nameKey, i);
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
    /// Returns an offset for the first instance found, plus the slot type's enum hash, which for an
    /// int-based enum is its numeric value. The offsets are 0, 5, 10 and so on up to 35 in the
    /// order tested, and the result is plain 0 when no instance is set. Example: a type with value
    /// 2 and only FoodManage4.instance set gives 12.
    /// </summary>
    int GetIDPN()
    {
        if (FoodManage.instance)
            return _typeName.GetHashCode();
        else if (FoodManager8.intance)
            return _typeName.GetHashCode() + 5;
        else if (FoodManage4.instance)
            return _typeName.GetHashCode() + 10;
        else if (FoodManage1.instance)
            return _typeName.GetHashCode() + 15;
        else if (FoodManage2.instance)
            return _typeName.GetHashCode() + 20;
        else if (FoodManager7.intance)
            return _typeName.GetHashCode() + 25;
        else if (FoodManager6.instance)
            return _typeName.GetHashCode() + 30;
        else if (FoodManager5.instance)
            return _typeName.GetHashCode() + 35;
        else return 0;
    }

    /// <summary>
    /// Shows the current balances. OnEnable calls this so the popup opens with fresh numbers.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }

}
