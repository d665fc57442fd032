/*
 * Runs the shop popup for one decoration type. It lists three items with prices and ownership,
 * buys them with coins and gems, or converts a coin shortfall into gems, and sets which item is
 * placed in the slot. Prices come from the DecoratePizzaData arrays that
 * ClickDecoratePizza.LoadPriceItem fills before opening, indexed by item number minus one. A
 * purchase writes ownership through SetValues and a "Dem7" timer string to PlayerPrefs, starts the
 * slot's timer child, refreshes ClickDecoratePizza.instance and closes. _typeName must be set
 * before the object is enabled, because OnEnable builds the list from it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;
using System;

public class DecoratePizza : MonoBehaviour
{
    public static DecoratePizza instance;
    /// <summary>
    /// Set by ClickDecoratePizza.OnPointerClick just before the popup is shown.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
	Image imgBlack;
	public Image[] ListImageItem;	
	public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// Four markers: index 0 stands for "nothing placed" and 1 to 3 for the items, matched against
    /// GetImageUse.
    /// </summary>
    public GameObject[] check;
	/// <summary>
	/// The slot objects in the scene. Purchase code expects child 0 to hold a ClickDecoratePizza
	/// and child 1 a CountTimeDecorate.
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
    /// <summary>
    /// Resets the scale and plays a pop-in tween; SetUpdate(true) lets it run even when time is
    /// paused. Then it fades in the dimmer and fills the item list and balances.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        imgBlack.OnSetAlphaImage(0);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);

        });

        CreatListItem();

        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Hides the dimmer at once, scales down, and deactivates the popup only when that tween
    /// completes.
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

    // hiển thị vật phẩm của mỗi cửa hàng
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:

                LoadInforItem(DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink);

                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecoratePizzaData._nameFood, DecoratePizzaData._nameFood);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecoratePizzaData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:

                LoadInforItem(DecoratePizzaData._nameTree, "plant");
                break;
            case Decorate_Type.Machine:

                LoadInforItem(DecoratePizzaData._namePicture, DecoratePizzaData._namePicture);
                break;
        }
    }

    /// <summary>
    /// indexItem is 1-based, from the item button; the type selects the key and the slot object
    /// that receives the item.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecoratePizzaData._nameDrink, _leftCounter, DecoratePizzaData._nameDrink);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecoratePizzaData._nameFood, _rightCounter, DecoratePizzaData._nameFood);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecoratePizzaData._nameTable, _table, DecoratePizzaData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecoratePizzaData._nameTree, _flower, DecoratePizzaData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecoratePizzaData._namePicture, _machine, DecoratePizzaData._namePicture);
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    //check giá và mua vật phẩm
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        // Offers all current coins plus the shortfall in gems, using integer division. Example:
        // price 500, 320 coins and rate 10 give 320 coins and 18 gems.
        if (GameConstan.GetCoin() < DecoratePizzaData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecoratePizzaData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;

            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Clears earlier listeners so that only this offer's item is bought on confirm.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() => {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else
        {

            // Enough coins but too few gems opens the purchase prompt and records that it came
            // from this screen.
            if (GameConstan.GetGem() < DecoratePizzaData.PriceGem[index - 1])
            {
                GameSetting.ShowConfirmIAP(true);
                IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
            }
            else
            {
                GameConstan.AddCoin(-DecoratePizzaData.PriceCoin[index - 1], true);
                GameConstan.AddGem(-DecoratePizzaData.PriceGem[index - 1], true);

                UnityAnalyticsManager.Coin_spending_customization(DecoratePizzaData.PriceCoin[index - 1]);
                UnityAnalyticsManager.Whisk_spending_customization(DecoratePizzaData.PriceGem[index - 1]);

                UnityAnalyticsManager.Coin_spending(DecoratePizzaData.PriceCoin[index - 1]);
                UnityAnalyticsManager.Whisk_spending(DecoratePizzaData.PriceGem[index - 1]);

                UnityAnalyticsManager.Decoration_made(7);


                // Marks the item as owned, for example the key plus "2" set to 1, which
                // LoadInforItem and CheckItemToUse read.
                DecoratePizzaData.SetValues(nameKey + "" + index, 1);

                obj.SetActive(true);
                obj.GetComponent<Image>().enabled = true;
                obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);

                txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

                // dong h
                PlayerPrefs.SetString("Dem7" + nameKey + index, DateTime.Now.AddHours(DecoratePizzaData.TimeWait[index - 1]).ToString());
                // Starts the slot's timer child under the same key and moves the slot's button
                // aside.
                obj.transform.GetChild(1).gameObject.SetActive(true);
                obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKey + index;
                obj.transform.GetChild(0).GetComponent<ClickDecoratePizza>().SetPositionButtonDecorate();

                groupGem[index - 1].SetActive(false);

                groupCoin[index - 1].SetActive(false);

                ScaleImageBuyDone(ListImageItem[index - 1]);
                // check[index] lights up because markers are numbered from 1, with 0 meaning
                // nothing placed.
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
                // Refreshes the slot held in ClickDecoratePizza.instance, then raises the
                // decoration level by one and closes.
                ClickDecoratePizza.instance.RefeshItem();
                DecoratePizzaData.AddLevelDecorate(1);
                Close();

            }
        }

    }

    /// <summary>
    /// Called later from the convert button, so it checks both balances again when the player
    /// confirms. It repeats the direct purchase steps with the converted amounts; if a balance is
    /// short, it shows the purchase prompt.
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

            UnityAnalyticsManager.Decoration_made(7);
            DecoratePizzaData.SetValues(nameKey + "" + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);

            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            // dong h
            PlayerPrefs.SetString("Dem7" + nameKey + index, DateTime.Now.AddHours(DecoratePizzaData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKey + index;
            obj.transform.GetChild(0).GetComponent<ClickDecoratePizza>().SetPositionButtonDecorate();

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
            ClickDecoratePizza.instance.RefeshItem();
            DecoratePizzaData.AddLevelDecorate(1);
            Close();

        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Loads sprites prefix plus 1 to 3. A zero coin price shows only the gem group, a zero gem
    /// price only the coin group, and both zero shows the coin group reading "Free". Owned items
    /// hide their whole price block.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            if (DecoratePizzaData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecoratePizzaData.PriceGem[i] + "";
            }
            if (DecoratePizzaData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecoratePizzaData.PriceCoin[i] + "";
            }
            if (DecoratePizzaData.PriceGem[i] == 0 && DecoratePizzaData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }

            if (DecoratePizzaData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Lights the marker whose index equals the stored image in use, with 0 meaning none.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecoratePizzaData.GetImageUse(nameKey))
                check[i].SetActive(true);
            else
                check[i].SetActive(false);
        }
    }




    /// <summary>
    /// Looks the name up in GameSetting.listPizza; a missing name or a swallowed exception returns
    /// null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sp = null;
        try
        {
            GameSetting.listPizza.TryGetValue(name, out sp);
        }
        catch (System.Exception)
        {

        }

        return sp;
    }

    /// <summary>
    /// Pulses the image to 1.2 and back over 0.2 s each way; estimated time keeps it running while
    /// the game is paused.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1, 1, 1), 0.2f).setUseEstimatedTime(true);
        });
    }

    //hiển thị button Use cho từng vật phẩm
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecoratePizzaData._nameFood, DecoratePizzaData._nameFood);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecoratePizzaData._nameTable, DecoratePizzaData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecoratePizzaData._nameTree, DecoratePizzaData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecoratePizzaData._namePicture, DecoratePizzaData._namePicture);
                break;
        }
    }

    //hiển thị vật phẩm 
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
                    
                    DecoratePizzaData.SetImageUse(nameKey, 0);

                    }
                    else
                        check[i].SetActive(false);
                }
                break;
            case 1:
            case 2:
            case 3:
                if (DecoratePizzaData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecoratePizzaData.SetImageUse(nameKey, i);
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
    /// Adds 0, 5, 10, up to 35 to the type's hash code, according to the first food manager in the
    /// listed order whose instance exists; with none it returns 0.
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
    /// Shows the current coin and gem balances as text.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin() + "";
        txtGem.text = GameConstan.GetGem() + "";
    }
}
