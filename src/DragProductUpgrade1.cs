/*
 * Drives one upgrade slot on an upgrade screen for a single product type chosen by _type1. Start
 * reads the product's current level from MexicanData or GameSetting and writes it back there. It
 * shows that level's sprites, then calls LoadInfo to query the next rank in the SQLite table
 * UpgradeMexican for coin price, gem price, required level, name and a recommend flag. Those
 * cached fields decide whether the price widgets look enabled, disabled or recommended, and they
 * feed the shared SetInfoProduct1 popup that ClickButton opens. Every query calls ConnectDB first
 * and closes the connection afterwards.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class DragProductUpgrade1 : MonoBehaviour
{
    /// <summary>
    /// Popup shown by ShowConvertPopup when the player's coins do not cover the price; its confirm
    /// action is replaced on each call.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// The per-product arrays use slots 0 to 2 for the level visuals, and slot 4 is switched on
    /// once the level reaches 3. The pan and dish arrays show one object per owned item; the other
    /// arrays show only the object for the current level.
    /// </summary>
    [SerializeField]
    private GameObject[] Pan_Burrito;

    [SerializeField]
    private GameObject[] Pan_Taco;

    [SerializeField]
    private GameObject[] Dish_Burrito;

    [SerializeField]
    private GameObject[] Dish_Taco;

    [SerializeField]
    private GameObject[] Burrito;

    [SerializeField]
    private GameObject[] Taco;

    [SerializeField]
    private GameObject[] Cheese;

    [SerializeField]
    private GameObject[] Tomato;

    [SerializeField]
    private GameObject[] MeatTaco;

    [SerializeField]
    private GameObject[] GuacamoleMachine;

    [SerializeField]
    private GameObject[] Salad;

    [SerializeField]
    private GameObject[] Guacamole;

    [SerializeField]
    private GameObject[] Soda;

    [SerializeField]
    private GameObject[] SodaMachine;

    [SerializeField]
    private GameObject[] MeatBurrito;

    [SerializeField]
    private GameObject[] Rice;

    /// <summary>
    /// Hidden in Start or updateState once the player's open level reaches levelUnlock.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;

    /// <summary>
    /// Overwritten by LoadInfo with the required level of the next rank, so its inspector value
    /// only matters until the first query returns a row.
    /// </summary>
    public int levelUnlock;

    /// <summary>
    /// Set by Start and updateState; ClickButton uses it to choose between the locked info popup
    /// and the upgrade popup.
    /// </summary>
    public bool unlock;

    /// <summary>
    /// LoadInfo fills this from the database, but each Start case then replaces it with localized
    /// text, so the localized name is what the popups show.
    /// </summary>
    private string _nameItem;

    public GameObject popupInfo;

    /// <summary>
    /// Product id used as the IdProduct filter in every UpgradeMexican query.
    /// </summary>
    public int idProduct;

    /// <summary>
    /// Connection, command and reader are replaced on every query and are shared by LoadInfo and
    /// ShowInfo.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    public SqliteDataReader _reader;

    /// <summary>
    /// Holds the coin price as text; OnShowPopupUpgrade parses it back into an int, so it must
    /// contain a number.
    /// </summary>
    public Text txtPrice;

    /// <summary>
    /// Comparison texts in the upgrade popup; which of them hold level numbers and which hold stat
    /// values depends on the product type (see OnShowPopupUpgrade).
    /// </summary>
    public Text txt1;

    public Text txt2;

    public Text txt3;

    public Text txt4;

    public Text txtPriceCoin;

    public Text txtPriceGem;

    /// <summary>
    /// objPrice is the coin-only price display and objPriceAll the coin-plus-gem display; Start
    /// shows at most one of them.
    /// </summary>
    public GameObject objPrice;

    public GameObject objPriceAll;

    /// <summary>
    /// Recommend badge, shown when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;

    /// <summary>
    /// Resolved database file path, rebuilt on every ConnectDB call.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Set only in OnShowPopupUpgrade, so the confirm action in ShowConvertPopup relies on the
    /// upgrade popup having been opened first.
    /// </summary>
    private SetInfoProduct1 infoProduct;

    public Image coinIcon;

    public Product_Type1 _type1;

    public GameObject iconBest;

    public AnimationButtonScale animate;

    /// <summary>
    /// Set to true just before a coin-and-gem purchase runs infoProduct.Upgrade.
    /// </summary>
    public bool isBuyConvert;

    /// <summary>
    /// Coin and gem prices of the next rank, as cached by LoadInfo. When the product is at level 3,
    /// LoadInfo is skipped and these keep their previous values.
    /// </summary>
    private int price;

    private int priceGem;

    /// <summary>
    /// Recommend flag read from the next rank's row; 1 shows the badge and recommend styling.
    /// </summary>
    public int indexRecoment;

	/// <summary>
	/// Resolves the database path, copies the file out of the Android package if it is missing, and
	/// opens _conn. An existing file named by the PlayerPrefs key overrides the default path.
	/// Exceptions are only logged, so callers go on to build a command on whatever _conn holds.
	/// </summary>
	public void ConnectDB ()
	{
		try {
			// On Android the database is read from persistentDataPath, because files inside the
			// package can only be read through a jar URL and cannot be opened directly as a file.
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!System.IO.File.Exists(path))
			{
				// Copies the bundled database out of the package through a jar:file URL. The empty
				// loop blocks the frame until the download finishes, and the bytes are written to
				// path.
				var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDb.isDone)
				{
				}
				System.IO.File.WriteAllBytes(path, loadDb.bytes);
			}
            // A stored path wins only if that file still exists; otherwise the default path is
            // used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                this._conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                this._conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
		}
		catch (Exception exp) {
			Debug.Log(exp.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the slot from current progress: it reads the level, shows its visuals, and loads
	/// the next rank's price into the cached fields. It then sets the lock, affordability and
	/// recommend styling. updateGrade calls it again after an upgrade.
	/// </summary>
	private void Start ()
	{
		// Each case repeats one pattern. It reads the stored value, updates the sprites, loads
		// rank value+1 when the value is below 3 and picks a price widget, or at 3 hides both
		// price widgets and shows slot 4. Finally it sets the localized name.
		switch (_type1)
		{
		case Product_Type1.Pan_Burrito:
			// Pan and dish values are counts. For example, Round_Pan_Num = 2 activates slots 0 and
			// 1, hides slot 2, and loads rank 3 for the price of the third pan.
			GameSetting.Round_Pan_Num = MexicanData.GetValues("PanBurrito");
			for (int i = 0; i < 3; i++)
            {
				if (i < GameSetting.Round_Pan_Num)
				{
					Pan_Burrito[i].SetActive(true);
					Pan_Burrito[i].GetComponent<Image>().sprite = LoadImage("pan-burrito");
				}
				else
				{
					Pan_Burrito[i].SetActive(false);
				}
			}
            if (GameSetting.Round_Pan_Num < 3)
            {
                LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                // A gem price above zero switches to the combined coin-and-gem widget; otherwise
                // only the coin price is shown.
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Pan_Burrito[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item37");
            break;
		case Product_Type1.Pan_Taco:
			GameSetting.Square_Pan_Num = MexicanData.GetValues("PanTaco");
			for (int j = 0; j < 3; j++)
            {
				if (j < GameSetting.Square_Pan_Num)
				{
					Pan_Taco[j].SetActive(true);
					Pan_Taco[j].GetComponent<Image>().sprite = LoadImage("pan-taco");
				}
				else
				{
					Pan_Taco[j].SetActive(false);
				}
			}
            if (GameSetting.Square_Pan_Num < 3)
            {
                LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else {
                objPrice.SetActive(false);
                objPriceAll.SetActive(false);
                Pan_Taco[4].SetActive(true);
            }
            _nameItem = LocalizationText.GetText("item1");
            break;
		case Product_Type1.Dish_Burrito:
			GameSetting.Dish_Bugger_Num = MexicanData.GetValues("DishBurrito");
			for (int k = 0; k < 3; k++)
            {
				if (k < GameSetting.Dish_Bugger_Num)
				{
					Dish_Burrito[k].SetActive(true);
					Dish_Burrito[k].GetComponent<Image>().sprite = LoadImage("dish-food");
				}
				else
				{
					Dish_Burrito[k].SetActive(false);
				}
			}
            if (GameSetting.Dish_Bugger_Num < 3)
            {
                LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Dish_Burrito[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item38");
            break;
		case Product_Type1.Dish_Taco:
			GameSetting.Dish_Hotdog_Num = MexicanData.GetValues("DishTaco");
			for (int l = 0; l < 3; l++)
            {
				if (l < GameSetting.Dish_Hotdog_Num)
				{
					Dish_Taco[l].SetActive(true);
					Dish_Taco[l].GetComponent<Image>().sprite = LoadImage("dish-food");
				}
				else
				{
					Dish_Taco[l].SetActive(false);
				}
			}
            if (GameSetting.Dish_Hotdog_Num < 3)
            {
                LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Dish_Taco[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item44");
            break;
		case Product_Type1.Burrito:
			// From here on the values are levels rather than counts. For BurritoUp = 2 only slot 1
			// is active, using sprite "btnBurrito2", and rank 3 is loaded as the next upgrade.
			MexicanData.BurritoUp = MexicanData.GetValues("BurritoUp");
			for (int m = 0; m < 3; m++)
            {
				if (m == MexicanData.BurritoUp - 1)
				{
					Burrito[m].SetActive(true);
					Burrito[m].GetComponent<Image>().sprite = LoadImage("btnBurrito" + MexicanData.BurritoUp);
				}
				else
				{
					Burrito[m].SetActive(false);
				}
			}
            if (MexicanData.BurritoUp < 3)
            {
                LoadInfo(idProduct, MexicanData.BurritoUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Burrito[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item39");
            break;
		case Product_Type1.Taco:
			MexicanData.TacoUp = MexicanData.GetValues("TacoUp");
			for (int n = 0; n < 3; n++)
            {
				if (n == MexicanData.TacoUp - 1)
				{
					Taco[n].SetActive(true);
					Taco[n].GetComponent<Image>().sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
				}
				else
				{
					Taco[n].SetActive(false);
				}
			}
            if (MexicanData.TacoUp < 3)
            {
                LoadInfo(idProduct, MexicanData.TacoUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Taco[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item45");
            break;
		case Product_Type1.MeatBurrito:
			MexicanData.MeatBurritoUp = MexicanData.GetValues("MeatBurritoUp");
			for (int i = 0; i < 3; i++)
            {
				if (i == MexicanData.MeatBurritoUp - 1)
				{
					MeatBurrito[i].SetActive(true);
					MeatBurrito[i].GetComponent<Image>().sprite = LoadImage("meat-burrito" + MexicanData.MeatBurritoUp);
				}
				else
				{
					MeatBurrito[i].SetActive(false);
				}
			}
            if (MexicanData.MeatBurritoUp < 3)
            {
                LoadInfo(idProduct, MexicanData.MeatBurritoUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				MeatBurrito[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item40");
            break;
		case Product_Type1.MeatTaco:
			MexicanData.MeatTacoUp = MexicanData.GetValues("MeatTacoUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.MeatTacoUp - 1)
				{
					MeatTaco[i].SetActive(true);
					MeatTaco[i].GetComponent<Image>().sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
				}
				else
				{
					MeatTaco[i].SetActive(false);
				}
			}
            if (MexicanData.MeatTacoUp < 3)
            {
                LoadInfo(idProduct, MexicanData.MeatTacoUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				MeatTaco[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item46");
            break;
		case Product_Type1.Salad:
			MexicanData.SaladUp = MexicanData.GetValues("SaladUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.SaladUp - 1)
				{
					Salad[i].SetActive(true);
					Salad[i].GetComponent<Image>().sprite = LoadImage("salad" + MexicanData.SaladUp);
				}
				else
				{
					Salad[i].SetActive(false);
				}
			}
            if (MexicanData.SaladUp < 3)
            {
                LoadInfo(idProduct, MexicanData.SaladUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Salad[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item50");
            break;
		case Product_Type1.Cheese:
			MexicanData.CheeseUp = MexicanData.GetValues("CheeseUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.CheeseUp - 1)
				{
					Cheese[i].SetActive(true);
					Cheese[i].GetComponent<Image>().sprite = LoadImage("btnCheese" + MexicanData.CheeseUp);
				}
				else
				{
					Cheese[i].SetActive(false);
				}
			}
            if (MexicanData.CheeseUp < 3)
            {
                LoadInfo(idProduct, MexicanData.CheeseUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Cheese[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item52");
            break;
		case Product_Type1.Soda:
			MexicanData.SodaUp = MexicanData.GetValues("SodaUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.SodaUp - 1)
				{
					Soda[i].SetActive(true);
					Soda[i].GetComponent<Image>().sprite = LoadImage("soda" + MexicanData.SodaUp);
				}
				else
				{
					Soda[i].SetActive(false);
				}
			}
            if (MexicanData.SodaUp < 3)
            {
                LoadInfo(idProduct, MexicanData.SodaUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Soda[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item101");
            break;
		case Product_Type1.Rice:
			MexicanData.RiceUp = MexicanData.GetValues("RiceUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.RiceUp - 1)
				{
					Rice[i].SetActive(true);
					Rice[i].GetComponent<Image>().sprite = LoadImage("rice" + MexicanData.RiceUp);
				}
				else
				{
					Rice[i].SetActive(false);
				}
			}
            if (MexicanData.RiceUp < 3)
            {
                LoadInfo(idProduct, MexicanData.RiceUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Rice[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item26");
            break;
		case Product_Type1.Tomato:
			MexicanData.TomatoUp = MexicanData.GetValues("TomatoUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.TomatoUp - 1)
				{
					Tomato[i].SetActive(true);
					Tomato[i].GetComponent<Image>().sprite = LoadImage("tomato" + MexicanData.TomatoUp);
				}
				else
				{
					Tomato[i].SetActive(false);
				}
			}
            if (MexicanData.TomatoUp < 3)
            {
                LoadInfo(idProduct, MexicanData.TomatoUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Tomato[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item51");
            break;
		case Product_Type1.Guacamole:
			MexicanData.GuacamolUp = MexicanData.GetValues("GuacamolUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.GuacamolUp - 1)
				{
					Guacamole[i].SetActive(true);
					Guacamole[i].GetComponent<Image>().sprite = LoadImage("guacamol" + MexicanData.GuacamolUp);
				}
				else
				{
					Guacamole[i].SetActive(false);
				}
			}
            if (MexicanData.GuacamolUp < 3)
            {
                LoadInfo(idProduct, MexicanData.GuacamolUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Guacamole[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item48");
            break;
		case Product_Type1.SodaMachine:
			MexicanData.SodaMachineUp = MexicanData.GetValues("SodaMachineUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.SodaMachineUp - 1)
                {
                    SodaMachine[i].SetActive(true);
					SodaMachine[i].GetComponent<Image>().sprite = LoadImage("cola-machine" + MexicanData.SodaMachineUp);
				}
				else
				{
					SodaMachine[i].SetActive(false);
				}
			}
            if (MexicanData.SodaMachineUp < 3)
            {
                LoadInfo(idProduct, MexicanData.SodaMachineUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }
            else
            {
                objPrice.SetActive(false);
                objPriceAll.SetActive(false);
                SodaMachine[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item100");
            break;
		case Product_Type1.GuacamoleMachine:
			MexicanData.GuacamolMachineUp = MexicanData.GetValues("GuacamolMachineUp");
			for (int i = 0; i < 3; i++)
			{
				if (i == MexicanData.GuacamolMachineUp - 1)
				{
					GuacamoleMachine[i].SetActive(true);
					GuacamoleMachine[i].GetComponent<Image>().sprite = LoadImage("btnGuacamole" + MexicanData.GuacamolMachineUp);
				}
				else
				{
					GuacamoleMachine[i].SetActive(false);
				}
			}
            if (MexicanData.GuacamolMachineUp < 3)
            {
                LoadInfo(idProduct, MexicanData.GuacamolMachineUp + 1);
                if (priceGem > 0)
                {
                    txtPriceCoin.text = price.ToString();
                    txtPriceGem.text = priceGem.ToString();
                    objPriceAll.SetActive(true);
                    objPrice.SetActive(false);
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(true);
                }
            }else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				GuacamoleMachine[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText("item49");
			break;
		}
		// Lock check against the required level of the next rank that LoadInfo just loaded.
		// Unlocked slots start enabled and are dimmed if the player cannot pay.
		if (GameConstan.GetLevelOpen() >= levelUnlock)
		{
			iconLock.SetActive(false);
			unlock = true;
			SetStatusActive();
			int coinCheck = GameConstan.GetCoin();
			// The gem part of the price must be covered by gems alone; any gems left over count as
			// coins at exchangeRate. For example, with price 500, priceGem 2, 300 coins, 25 gems
			// and rate 10: 300 + 23 × 10 = 530, which is at least 500, so the slot stays enabled.
			if (GameConstan.GetGem() < priceGem)
			{
				SetStatusDeacive();
			}
			else
			{
				int gemCheck = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemQuantity = (price - coinCheck) / GameConstan.exchangeRate;
				if (coinCheck + gemCheck < price)
				{
					SetStatusDeacive();
				}
			}
		}
		else
		{
			SetStatusDeacive();
			unlock = false;
			// Locked slots also stop the button's scale animation.
			animate.enabled = false;
		}
		// Recommend styling is applied after the enabled or disabled styling, so it overrides
		// both.
		if (indexRecoment == 1)
		{
			recoment.SetActive(true);
			SetStatusRecoment();
		}
		else
		{
			recoment.SetActive(false);
		}
	}

	/// <summary>
	/// Reads the UpgradeMexican row for this product at the given rank. Column 5 becomes the coin
	/// price (also written into txtPrice), column 3 levelUnlock, column 4 the name, column 6 the
	/// gem price and column 7 the recommend flag. If several rows match, the last one wins; if none
	/// match, every field keeps its previous value.
	/// </summary>
	protected void LoadInfo(int id, int index)
	{
		ConnectDB();
		string selectQuery = "select * from UpgradeMexican where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(selectQuery, _conn);
		// The id and rank are bound as string parameters rather than concatenated into the SQL
		// text.
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
		}
		// The reader is closed before the connection, and the next query reopens the connection
		// through ConnectDB.
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Button handler. It does nothing while the upgrade effect is playing. A locked slot shows the
	/// shared info popup titled with the item name. An unlocked slot opens the upgrade popup unless
	/// iconBest is active.
	/// </summary>
	public void ClickButton()
	{
		if (UpgradeManage.isEffectUpgrade)
		{
			return;
		}
		if (!unlock)
		{
			UpgradeManage.intance.PopupInfo.SetActive(true);
			UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
		}
		else
		{
			if (iconBest.active)
			{
				return;
			}
			OnShowPopupUpgrade();
			SoundManager.instance.SoundButtonClick();
		}
	}

	/// <summary>
	/// Fills the shared SetInfoProduct1 popup with this slot's prices, id and name, plus a
	/// back-reference so the popup can call into this slot. It then writes current and next values
	/// into txt1 to txt4 by product type and shows the popup.
	/// </summary>
	private void OnShowPopupUpgrade()
	{
		infoProduct = popupInfo.GetComponent<SetInfoProduct1>();
		infoProduct.dragProduct = this;
		// The coin price reaches the popup by parsing txtPrice, which LoadInfo set from column 5.
		infoProduct._price = int.Parse(txtPrice.text);
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
		infoProduct.nameItem.text = _nameItem;
		switch (_type1)
		{
		case Product_Type1.Pan_Burrito:
			infoProduct._typeName = _type1;
			// Pan and machine cases put level numbers in txt1 and txt2 and the column-2 stat of
			// the current and next rank in txt3 and txt4. Pan cases take setNew from txt4; machine
			// cases take it from txt2.
			txt1.text = GameSetting.Round_Pan_Num.ToString();
			txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
			ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
			ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type1.Pan_Taco:
			infoProduct._typeName = _type1;
			txt1.text = GameSetting.Square_Pan_Num.ToString();
			txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
            ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
            ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type1.Dish_Burrito:
			infoProduct._typeName = _type1;
			// Dish cases fill only txt1 and txt2 with stats and do not assign setNew, so the popup
			// keeps the value it already had.
			ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
            ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
			break;
		case Product_Type1.Dish_Taco:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
            ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
			break;
		case Product_Type1.Burrito:
			infoProduct._typeName = _type1;
			// Ingredient cases put the current and next rank stats in txt1 and txt2 and pass the
			// next stat as setNew. int.Parse needs txt2 to hold a number, which holds when
			// ShowInfo finds a row or the text was already numeric.
			ShowInfo(idProduct, MexicanData.BurritoUp, txt1);
			ShowInfo(idProduct, MexicanData.BurritoUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Taco:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.TacoUp, txt1);
			ShowInfo(idProduct, MexicanData.TacoUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.MeatBurrito:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.MeatBurritoUp, txt1);
			ShowInfo(idProduct, MexicanData.MeatBurritoUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.MeatTaco:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.MeatTacoUp, txt1);
			ShowInfo(idProduct, MexicanData.MeatTacoUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Salad:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.SaladUp, txt1);
			ShowInfo(idProduct, MexicanData.SaladUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Cheese:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.CheeseUp, txt1);
			ShowInfo(idProduct, MexicanData.CheeseUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Soda:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.SodaUp, txt1);
			ShowInfo(idProduct, MexicanData.SodaUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Rice:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.RiceUp, txt1);
			ShowInfo(idProduct, MexicanData.RiceUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Tomato:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.TomatoUp, txt1);
			ShowInfo(idProduct, MexicanData.TomatoUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.Guacamole:
			infoProduct._typeName = _type1;
			ShowInfo(idProduct, MexicanData.GuacamolUp, txt1);
			ShowInfo(idProduct, MexicanData.GuacamolUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.SodaMachine:
			infoProduct._typeName = _type1;
			txt1.text = MexicanData.SodaMachineUp.ToString();
			txt2.text = (MexicanData.SodaMachineUp + 1).ToString();
            ShowInfo(idProduct, MexicanData.SodaMachineUp, txt3);
            ShowInfo(idProduct, MexicanData.SodaMachineUp + 1, txt4);
            infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type1.GuacamoleMachine:
			infoProduct._typeName = _type1;
			txt1.text = MexicanData.GuacamolMachineUp.ToString();
			txt2.text = (MexicanData.GuacamolMachineUp + 1).ToString();
			ShowInfo(idProduct, MexicanData.GuacamolMachineUp, txt3);
			ShowInfo(idProduct, MexicanData.GuacamolMachineUp + 1, txt4);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		}
		// Assigned again after the switch so the popup gets the type even for a value without a
		// case.
		infoProduct._typeName = _type1;
		popupInfo.SetActive(true);
	}

	/// <summary>
	/// Re-runs the whole Start sequence, re-reading the level and reloading the next rank's price,
	/// for use after an upgrade.
	/// </summary>
	public void updateGrade()
	{
		Start();
	}

	/// <summary>
	/// Repeats the lock, affordability and recommend steps from the end of Start using the cached
	/// price, priceGem, levelUnlock and indexRecoment, without querying the database. It suits
	/// refreshing after the player's coins or gems change.
	/// </summary>
	public void updateState()
	{
		if (GameConstan.GetLevelOpen() >= levelUnlock)
		{
			iconLock.SetActive(false);
			unlock = true;
			SetStatusActive();
			int coinCheck = GameConstan.GetCoin();
			if (GameConstan.GetGem() < priceGem)
			{
				SetStatusDeacive();
			}
			else
			{
				int gemCheck = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemQuantity = (price - coinCheck) / GameConstan.exchangeRate;
				if (coinCheck + gemCheck < price)
				{
					SetStatusDeacive();
				}
			}
		}
		else
		{
			SetStatusDeacive();
			animate.enabled = false;
			unlock = false;
		}
		if (indexRecoment == 1)
		{
			recoment.SetActive(true);
			SetStatusRecoment();
		}
		else
		{
			recoment.SetActive(false);
		}
	}

	/// <summary>
	/// Same query as LoadInfo, but it writes only column 2 of the matching row into the given text.
	/// The caller's text is left unchanged when no row exists for that rank.
	/// </summary>
	protected void ShowInfo(int id, int index, Text txt)
	{
		ConnectDB();
		string selectQuery = "select * from UpgradeMexican where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(selectQuery, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			txt.text = _reader.GetInt32(2).ToString();
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Looks the sprite up by name in the shared GameSetting.listMexican cache. It returns null
	/// when the name is absent, and any exception from the lookup is swallowed so a null sprite is
	/// returned.
	/// </summary>
	public Sprite LoadImage(string name)
	{
		Sprite result = null;
		try
		{
			GameSetting.listMexican.TryGetValue(name, out result);
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// Enabled look: enabled backgrounds on the parents of both price texts, the active coin icon,
	/// and white price text.
	/// </summary>
	protected void SetStatusActive()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
	}

	/// <summary>
	/// Disabled look: disabled backgrounds on both price parents, the inactive coin icon, and grey
	/// price text.
	/// </summary>
	protected void SetStatusDeacive()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		coinIcon.sprite = UIUpgrade.instance.coinDeactive;
		txtPrice.color = Color.gray;
	}

	/// <summary>
	/// Recommend look: recommend backgrounds with the active coin icon and white text. Callers
	/// apply it last so it replaces whichever status was set before.
	/// </summary>
	public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
	}

	/// <summary>
	/// Offers to pay a coin shortfall with gems. Coins used are capped at the price, and missing
	/// coins are converted to gems rounding up. For example, price 500, 300 coins and rate 10 give
	/// (200 + 9) / 10 = 20 gems, and the popup asks for 20 + priceGem.
	/// </summary>
	public void ShowConvertPopup()
    {
        int coinCheck = System.Math.Min(GameConstan.GetCoin(), price);
        // Gems left after the gem price, valued in coins. If gems fall short of priceGem this is
        // negative, and the unaffordable branch is taken.
        int gemCheck = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gemQuantity = (price - coinCheck + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // When coins plus the leftover gem value cover the price, confirming spends coinCheck
        // coins and the gem total, then runs the upgrade through the popup that OnShowPopupUpgrade
        // set up.
        if (coinCheck + gemCheck >= price)
        {
            uiPopupNotEnough.onSetData(price, (gemQuantity + priceGem));
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coinCheck, (gemQuantity + priceGem), true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            // When the player cannot pay, the same amounts are shown, but confirming only closes
            // this popup and opens the gem popup.
            uiPopupNotEnough.onSetData(price, (gemQuantity + priceGem));
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
	}
}
