/*
 * Runs a decoration shop popup for one burger-shop slot (left counter, right counter, table,
 * flower or machine), chosen by _typeName. Opening the popup fills three item cards and a four-way
 * selection mark from DecorateBurgerData prices and saved flags. A buy click either charges
 * directly, opens a coin-to-gem conversion popup, or asks for an in-app purchase. A use click
 * switches the slot's displayed sprite. Each purchase saves an owned flag and a wait deadline,
 * then refreshes the scene object and the decoration level, and closes the popup.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DecorateBurger : MonoBehaviour
{
    /// <summary>
    /// Set again on each OnEnable, so it points at whichever copy of the popup opened last.
    /// </summary>
    public static DecorateBurger instance;
    /// <summary>
    /// Selects which scene object, save key and sprite name prefix every switch below uses.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// The card arrays are indexed 0..2 for items 1..3, so the 1-based item index is always read
    /// with index - 1.
    /// </summary>
    public Image[] ListImageItem;

    public Text[] txtPriceCoin;

    public Text[] txtPriceGem;

    public GameObject[] groupCoin;

    public GameObject[] groupGem;

    /// <summary>
    /// Four selection marks: entry 0 is the default look and entries 1..3 match the three buyable
    /// items.
    /// </summary>
    public GameObject[] check;

    public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;

    private string nameImage;
    public GameObject popupBuyTime;

    /// <summary>
    /// Conversion popup shown when coins fall short; btnBuyConvert is its confirm button.
    /// </summary>
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    private bool isLock;
    public Text txtCoin, txtGem;
    /// <summary>
    /// Opening sequence: the dim image starts fully transparent and the panel pops in.
    /// SetUpdate(true) keeps both tweens running while Time.timeScale is 0.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        // The second scale and the fade to fadeAmount start only after the first scale ends, so
        // the background darkens after the panel has settled.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).
            OnComplete(() =>
            {
                transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);

			});
        // The cards are rebuilt on every open because _typeName can differ between openings.
        CreatListItem();
        UpdateCoinGem();

        SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {}

    /// <summary>
    /// The dim image is hidden at once. The object is deactivated only after the shrink tween, so
    /// the next SetActive(true) triggers OnEnable again.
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
    /// Maps the slot type to its save key and sprite prefix. For the table, flower and machine
    /// slots, the sprite prefix passed here differs from the save key.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateBurgerData._nameCar, DecorateBurgerData._nameCar);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
                break;
            case Decorate_Type.Table:
                // Cards for the table slot load sprites named chair1..chair3, while ownership is
                // read under the table key.
                LoadInforItem(DecorateBurgerData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateBurgerData._nameFlower, "flower");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateBurgerData._nameMachine, "machine");
                break;
        }
    }

    /// <summary>
    /// indexItem is 1-based (1..3), as CheckPriceItem subtracts 1 for every array access.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                // The last argument is the sprite prefix used for the scene object after purchase.
                // For Flower it is "flow", not the "flower" prefix used for the cards.
                CheckPriceItem(indexItem, DecorateBurgerData._nameCar, _leftCounter,DecorateBurgerData._nameCar);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateBurgerData._nameChar, _rightCounter, DecorateBurgerData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateBurgerData._nameTable, _table,"table");
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateBurgerData._nameFlower,_flower,"flow");
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateBurgerData._nameMachine, _machine, "machine");
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Decides how to pay for item index (1..3). Coins are checked first, and the gem price is
    /// checked only when coins suffice. Only the last branch buys immediately.
    /// </summary>
    public void CheckPriceItem(int index,string nameKey,GameObject obj, string nameImage)
    {
        // Coin shortfall path: offers to make up the difference with gems instead of buying now.
        if (GameConstan.GetCoin() < DecorateBurgerData.PriceCoin[index - 1])
        {
            // The conversion spends every current coin, and the remaining coin gap becomes gems by
            // integer division. With price 500, 320 coins and exchangeRate 10, the gap is 180,
            // which gives 18 gems, and any remainder below exchangeRate is dropped.
            int  coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateBurgerData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Listeners are cleared first so earlier offers do not stack and fire several
            // purchases on one click.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() => {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert,gemConvert);

                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateBurgerData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
        }
        else
        {
            // Direct purchase: both full prices are logged and deducted, then the item is marked
            // owned under key nameKey + index.
            UnityAnalyticsManager.Coin_spending_customization(DecorateBurgerData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateBurgerData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(1);
            GameConstan.AddCoin(-DecorateBurgerData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateBurgerData.PriceGem[index - 1], true);

            UnityAnalyticsManager.Coin_spending(DecorateBurgerData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateBurgerData.PriceGem[index - 1]);
            // Concatenating string.Empty and an int turns the index into text, so the key for item
            // 2 of the table slot is "table2".
            DecorateBurgerData.SetValues(nameKey + string.Empty + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string str = nameKey + string.Empty + index;
            // Stores the deadline as now plus TimeWait hours, as a string under "Dem1" + key; the
            // CountTimeDecorate child receives the same key on the next lines.
            PlayerPrefs.SetString("Dem1" + str, DateTime.Now.AddHours(DecorateBurgerData.TimeWait[index - 1]).ToString());
            // The target object must have child 0 with ClickDecorateBurger and child 1 with
            // CountTimeDecorate, or these lookups fail.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = str;
            obj.transform.GetChild(0).GetComponent<ClickDecorateBurger>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index-1]);
            // Moves the selection mark to the bought item; check[index] matches because slot 0 is
            // the default look.
            for (int i = 0; i < 4; i++)
            {
                if(i==index)
                    check[i].SetActive(true);
                else
                    check[i].SetActive(false);

            }

            SoundManager.instance.Sound_Buy_Decorate();
            // A tutorial purchase made by direct payment moves the tutorial to step 3; the
            // conversion path in BuySuccess sets step 2.
            if (TutorialDecorate.isTutorial)
            {
                TutorialDecorate.instance.SetStep(3);

            }
            ClickDecorateBurger.instance.RefeshItem();
            DecorateBurgerData.AddLevelDecorate(1);
            Close();

        }
    }

    /// <summary>
    /// Completes a conversion purchase with the coin and gem amounts captured when the offer was
    /// built. The rest of the steps mirror the direct purchase in CheckPriceItem.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage,int coin,int gem)
    {
        // Balances are checked again at click time, since they may have changed while the
        // conversion popup was open. If either is short, nothing is charged.
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(1);
            DecorateBurgerData.SetValues(nameKey + string.Empty + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string str = nameKey + string.Empty + index;
            PlayerPrefs.SetString("Dem1" + str, DateTime.Now.AddHours(DecorateBurgerData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = str;
            obj.transform.GetChild(0).GetComponent<ClickDecorateBurger>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                    check[i].SetActive(true);
                else
                    check[i].SetActive(false);

            }

            SoundManager.instance.Sound_Buy_Decorate();
            if (TutorialDecorate.isTutorial)
            {
                TutorialDecorate.instance.SetStep(2);

            }
            ClickDecorateBurger.instance.RefeshItem();
            DecorateBurgerData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Fills the three cards: sprites from nameImage + 1..3, price labels, and an owned state read
    /// under nameKey + 1..3.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        // load image
        for (int i = 0; i < 3; i++)
        {
            
            // LoadSprite returns null for a missing name, which leaves that card without a sprite.
            ListImageItem[i].sprite =
                LoadSprite(nameImage + string.Empty + (i + 1));

        }
        
        // The checks run in sequence, so a later match overrides an earlier one. A coin-only price
        // shows the coin group, a gem-only price shows the gem group, and a price of zero in both
        // shows the gem group with localized text instead of a number.
        for (int i = 0; i < 3; i++)
        {
            if (DecorateBurgerData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateBurgerData.PriceGem[i].ToString();
            }
            if (DecorateBurgerData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateBurgerData.PriceCoin[i].ToString();
            }

            if (DecorateBurgerData.PriceGem[i] == 0 && DecorateBurgerData.PriceCoin[i] == 0)
            {
                groupGem[i].SetActive(true);
                groupCoin[i].SetActive(false);
                txtPriceGem[i].text = LocalizationText.GetText("ui_138");
            }
            // An owned item hides the whole price panel (the parent of the coin group), so owned
            // cards show no price.
            if (DecorateBurgerData.GetValues(nameKey + string.Empty + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // GetImageUse defaults to 0, so with nothing saved the default-look mark is selected.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateBurgerData.GetImageUse(nameKey))
                check[i].SetActive(true);
            else
                check[i].SetActive(false);

        }
    }

    /// <summary>
    /// Looks the name up in GameSetting.listBurger. A missing key or any exception from the lookup
    /// yields null rather than an error.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sp = null;

        try
        {
            GameSetting.listBurger.TryGetValue(name, out sp);
        }
        catch (Exception)
        {
        }

        return sp;
    }

    /// <summary>
    /// Pulses a card to 1.2 scale and back, 0.2 seconds each way; setUseEstimatedTime keeps it
    /// running while the game is paused.
    /// </summary>
    private void ScaleImageBuyDone(Image img)
    {
        LeanTween
            .scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(
                () =>
                {
                    LeanTween
                        .scale(img.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.2f).setUseEstimatedTime(true);
                });
    }

    /// <summary>
    /// idItem is 0 for the default look or 1..3 for a bought item, matching the check array.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateBurgerData._nameCar,DecorateBurgerData._nameCar);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateBurgerData._nameTable,"table");
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower,DecorateBurgerData._nameFlower, "flow");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateBurgerData._nameMachine, "machine");
                break;
        }
    }

    /// <summary>
    /// Applies a look to the scene object and saves the choice with SetImageUse only when it is
    /// allowed, then moves the selection mark.
    /// </summary>
    private void CheckItemToUse(int id, GameObject obj, string nameKey,string nameImageLoad)
    {
        switch (id)
        {
            // The default look needs no ownership. If no sprite named prefix + "0" exists, the
            // Image is disabled so the slot appears empty.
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
                        DecorateBurgerData.SetImageUse(nameKey, 0);
                    }
                        
                    else
                        check[i].SetActive(false);

                }

                break;
            case 1:
            case 2:
            case 3:
                // Items 1..3 apply only if owned. Otherwise the method returns with the sprite,
                // the marks and the saved choice unchanged.
                if (DecorateBurgerData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateBurgerData.SetImageUse(nameKey,i);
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
        }
    }

    /// <summary>
    /// Returns the slot type's hash code plus an offset of 0, 5, 10 and so on up to 35, set by the
    /// first food manager instance found in the listed order. It returns 0 when none exists.
    /// </summary>
    private int GetIDPN()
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

    /// <summary>
    /// Refreshes the balance labels from GameConstan; it is called on each open.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
