/*
 * Runs one upgrade slot on an upgrade screen. On start it reads the owned level of its product
 * type from CreamData and shows the matching objects and sprites. If the level is below three, it
 * looks up the next rank's price, gem price, unlock level, name and recommend flag in the
 * UpgradeIceCream table of a local SQLite file; otherwise it shows the best icon. It then tints
 * the price tag by comparing the player's open level, coins and gems with those values. A click
 * fills the SetInforProduct9 popup with current and next values and opens it. ShowConvertPopup
 * offers to cover a coin shortfall with gems at GameConstan.exchangeRate.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System;
using System.IO;
using Object = UnityEngine.Object;

public class DragProductUpgrade9 : MonoBehaviour {

	public UIPopupNotEnough uiPopupNotEnough;

	/// <summary>
	/// Start indexes each array from 0 to 2 whatever its length, so each array used by the selected
	/// type needs at least three entries.
	/// </summary>
	[SerializeField] GameObject[] WafflePan,WaffleDish,Waffle,CreamWaffle;
	[SerializeField] GameObject[] Sauce,Cherry,CookieDough,CookiePan;
	[SerializeField] GameObject[] CookieDish,CreamCookie,Chocolate,Sprinkes;
	[SerializeField] GameObject[] BeerMachine,Beer;

	/// <summary>
	/// Start compares this against GameConstan.GetLevelOpen. LoadInfo overwrites it from column 3,
	/// but when the product is maxed or no row matches, the Inspector value stays.
	/// </summary>
	public int levelUnlock;
    public bool unlock;

	private string _nameItem;
	public GameObject popupInfo;
	public int idProduct;
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	public Text txtPrice,txt1,txt2,txt3,txt4;
	public GameObject objPrice,recoment;
	private SetInforProduct9 infoProduct;
	public Product_Type9 _type9;
	public Image coinIcon;
	public GameObject iconBest;
	public AnimationButtonScale animate;

	/// <summary>
	/// Rebuilt on every ConnectDB call, so it always reflects the current platform's data folder.
	/// </summary>
	string path=string.Empty;
	public bool isBuyConvert;
	/// <summary>
	/// Filled only by LoadInfo. When the product is already at rank 3, LoadInfo is skipped, so both
	/// keep whatever they held before (zero on a fresh component).
	/// </summary>
	int price;
	int priceGem;

	/// <summary>
	/// A value of 1 shows the recommend badge and the recommend tint; LoadInfo reads it from column
	/// 7.
	/// </summary>
	public int indexRecoment;

	/// <summary>
	/// Picks the database file: dataPath off Android, persistentDataPath on Android. If the file is
	/// missing, it first copies it from the packaged assets. A path stored in PlayerPrefs wins when
	/// that file exists. Exceptions are only logged, which leaves _conn as it was.
	/// </summary>
	public void ConnectDB(){
		try 
		{   
			if(Application.platform!=RuntimePlatform.Android)
			{
				path=Application.dataPath + "/"+GameConstan.dataName;
			}
			else
			{
				path=Application.persistentDataPath + "/"+GameConstan.dataName;
			}

			if (!File.Exists(path)) 
			{ 

				// Android packs assets inside the APK archive, where File cannot reach them, so
				// WWW reads them through a jar:file URL. The empty loop blocks the frame until all
				// bytes have arrived, then the bytes are written out once.
				WWW www=new WWW("jar:file://" + Application.dataPath + "!/assets/"+GameConstan.dataName);
				while(!www.isDone){}

				File.WriteAllBytes (path, www.bytes); 
			}

			// The stored path is used only if the file it names still exists; otherwise the copied
			// or default file is opened.
			if (PlayerPrefs.HasKey ("PATH_DATABASE1.1.1") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
				{
					_conn = new SqliteConnection(@"URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
				}
				else{
					_conn = new SqliteConnection(@"URI=file:" + path);
				}

				_conn.Open();

			}
			catch (Exception e) 
			{ 
				Debug.Log(e.ToString());
			}      
	}

	/// <summary>
	/// Each case refreshes its level from CreamData.GetValues into the shared static, updates the
	/// visible objects, prices the next rank or marks the slot as best, and sets the localized
	/// display name.
	/// </summary>
	void Start () {
		switch(_type9)
		{
		case Product_Type9.WafflePan:
			// Pans and dishes are counts: the first N of three objects are shown. For example, a
			// count of 2 shows indices 0 and 1 and hides 2, then prices rank 3. A count of 3 hides
			// the price and shows the best icon.
			GameSetting.Round_Pan_Num=CreamData.GetValues("PanWaffle");
			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Round_Pan_Num) {
					WafflePan [i].SetActive(true);
					WafflePan[i].GetComponent<Image>().sprite=LoadImage("pan-waffle");
				} else {
					WafflePan [i].SetActive(false);
				}
			}

		
			if(GameSetting.Round_Pan_Num<3)
			{
				LoadInfo(idProduct,GameSetting.Round_Pan_Num+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			// Set after LoadInfo, so the localized text replaces the name LoadInfo read from
			// column 4.
			_nameItem=LocalizationText.GetText("item107");
			break;

		case Product_Type9.CookiePan:
			GameSetting.Square_Pan_Num=CreamData.GetValues("PanCookie");
			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Square_Pan_Num) {
					CookiePan [i].SetActive(true);
					CookiePan[i].GetComponent<Image>().sprite=LoadImage("pan-cookie");
				} else {
					CookiePan [i].SetActive(false);
				}
			}

			if(GameSetting.Square_Pan_Num<3)
			{
				LoadInfo(idProduct,GameSetting.Square_Pan_Num+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item108");
			break;

		case Product_Type9.WaffleDish:

			GameSetting.Dish_Bugger_Num=CreamData.GetValues("DishWaffle");
			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Dish_Bugger_Num) {
					WaffleDish [i].SetActive(true);
					WaffleDish[i].GetComponent<Image>().sprite=LoadImage("dish-waffle");
				} else {
					WaffleDish [i].SetActive(false);
				}
			}

			
			if(GameSetting.Dish_Bugger_Num<3)
			{
				LoadInfo(idProduct,GameSetting.Dish_Bugger_Num+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item105");
			break;
		

		case Product_Type9.CookieDish:

			GameSetting.Dish_Hotdog_Num=CreamData.GetValues("DishCookie");
			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Dish_Hotdog_Num) {
					CookieDish [i].SetActive(true);
					CookieDish[i].GetComponent<Image>().sprite=LoadImage("dish-cookie");
				} else {
					CookieDish [i].SetActive(false);
				}
			}
			
			
			if(GameSetting.Dish_Hotdog_Num<3)
			{
				LoadInfo(idProduct,GameSetting.Dish_Hotdog_Num+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item106");
			break;

		case Product_Type9.Waffle:

			// Ingredient types are levels, not counts: only the object at index level−1 is shown,
			// with the level appended to the sprite name. For example, WaffleUp 2 shows Waffle[1]
			// with "waffle-bowl2". Level 0 hides all three and prices rank 1.
			CreamData.WaffleUp=CreamData.GetValues("WaffleUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.WaffleUp-1) {
					Waffle [i].SetActive(true);
					Waffle[i].GetComponent<Image>().sprite=LoadImage("waffle-bowl"+CreamData.WaffleUp);
				} else {
					Waffle [i].SetActive(false);
				}
			}
			if(CreamData.WaffleUp<3)
			{
				LoadInfo(idProduct,CreamData.WaffleUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item111");
			break;

		case Product_Type9.CreamWaffle:
			CreamData.CreamWaffleUp=CreamData.GetValues("CreamWaffleUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.CreamWaffleUp-1) {
					CreamWaffle [i].SetActive(true);
					CreamWaffle[i].GetComponent<Image>().sprite=LoadImage("cream"+CreamData.CreamWaffleUp);
				} else {
					CreamWaffle [i].SetActive(false);
				}
			}
			if(CreamData.CreamWaffleUp<3)
			{
				LoadInfo(idProduct,CreamData.CreamWaffleUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item112");
			break;

		case Product_Type9.CookieDough:
			CreamData.CookieUp=CreamData.GetValues("CookieUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.CookieUp-1) {
					CookieDough [i].SetActive(true);
					CookieDough[i].GetComponent<Image>().sprite=LoadImage("btnCookie"+CreamData.CookieUp);
				} else {
					CookieDough [i].SetActive(false);
				}
			}
			if(CreamData.CookieUp<3)
			{
				LoadInfo(idProduct,CreamData.CookieUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item109");
			break;

		case Product_Type9.Sauce:
			CreamData.SauceUp=CreamData.GetValues("SauceUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.SauceUp-1) {
					Sauce [i].SetActive(true);
					Sauce[i].GetComponent<Image>().sprite=LoadImage("sauce"+CreamData.SauceUp);
				} else {
					Sauce [i].SetActive(false);
				}
			}
			if(CreamData.SauceUp<3)
			{
				LoadInfo(idProduct,CreamData.SauceUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			_nameItem=LocalizationText.GetText("item116");
			break;

		case Product_Type9.Cherry:
			CreamData.CherryUp=CreamData.GetValues("CherryUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.CherryUp-1) {
					Cherry [i].SetActive(true);
					Cherry[i].GetComponent<Image>().sprite=LoadImage("cherry"+CreamData.CherryUp);
				} else {
					Cherry [i].SetActive(false);
				}
			}
			if(CreamData.CherryUp<3)
			{
				LoadInfo(idProduct,CreamData.CherryUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}

			_nameItem=LocalizationText.GetText("item117");

			break;

		case Product_Type9.Beer:
			CreamData.BeerUp=CreamData.GetValues("BeerUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.BeerUp-1) {
					Beer [i].SetActive(true);
					Beer[i].GetComponent<Image>().sprite=LoadImage("beer"+CreamData.BeerUp);
				} else {
					Beer [i].SetActive(false);
				}
			}
			if(CreamData.BeerUp<3)
			{
				LoadInfo(idProduct,CreamData.BeerUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item119");
			break;

		case Product_Type9.BeerMachine:
			CreamData.BeerMachineUp=CreamData.GetValues("BeerMachineUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.BeerMachineUp-1) {
					BeerMachine [i].SetActive(true);
					BeerMachine[i].GetComponent<Image>().sprite=LoadImage("beer-machine"+CreamData.BeerMachineUp);
				} else {
					BeerMachine [i].SetActive(false);
				}
			}
			if(CreamData.BeerMachineUp<3)
			{
				LoadInfo(idProduct,CreamData.BeerMachineUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item118");
			break;
		case Product_Type9.CreamCookie:
			CreamData.CreamCookieUp=CreamData.GetValues("CreamCookieUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.CreamCookieUp-1) {
					CreamCookie [i].SetActive(true);
					CreamCookie[i].GetComponent<Image>().sprite=LoadImage("cream-cookie"+CreamData.CreamCookieUp);
				} else {
					CreamCookie [i].SetActive(false);
				}
			}
			if(CreamData.CreamCookieUp<3)
			{
				LoadInfo(idProduct,CreamData.CreamCookieUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item113");
			break;

		case Product_Type9.Chocolate:
			CreamData.ChocolateUp=CreamData.GetValues("ChocolateUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.ChocolateUp-1) {
					Chocolate [i].SetActive(true);
					Chocolate[i].GetComponent<Image>().sprite=LoadImage("chocolate"+CreamData.ChocolateUp);
				} else {
					Chocolate [i].SetActive(false);
				}
			}
			if(CreamData.ChocolateUp<3)
			{
				LoadInfo(idProduct,CreamData.ChocolateUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item115");
			break;
		

		case Product_Type9.Sprinkes:
			CreamData.SprinkesUp=CreamData.GetValues("SprinkesUp");
			for (int i = 0; i < 3; i++) {
				if (i == CreamData.SprinkesUp-1) {
					Sprinkes [i].SetActive(true);
					Sprinkes[i].GetComponent<Image>().sprite=LoadImage("sprinkes"+CreamData.SprinkesUp);
				}
				else {
					Sprinkes [i].SetActive(false);
				}
			}
			if(CreamData.SprinkesUp<3)
			{
				LoadInfo(idProduct,CreamData.SprinkesUp+1);
			}
			else
			{
				objPrice.SetActive(false);
				iconBest.SetActive(true);
			}
			
			_nameItem=LocalizationText.GetText("item114");
			break;
		
		}

		// Three checks decide the tint: open level first, then gems ≥ priceGem, then coins plus
		// spare gems converted at exchangeRate must reach price. For example, price 500, coins
		// 300, gems 5, priceGem 2 and rate 100 give giftGem 300; since 600 ≥ 500, the tag stays
		// active.
		if (GameConstan.GetLevelOpen () >= levelUnlock) {
			unlock=true;
			SetStatusActive ();
            int coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int giftGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemConvert = (price - coin) / GameConstan.exchangeRate;
                if (coin + giftGem < price )
                {
                  SetStatusDeacive();
                }
            }
        }
        
        else 
		{
			SetStatusDeacive ();
            unlock = false;
            // A locked slot also stops its button scale animation.
            animate.enabled = false;
        }

        // Runs after the active or inactive tint, so the recommend look replaces it whatever the
        // affordability.
        if(indexRecoment==1)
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
	/// Fetches the row for this product and rank and reads columns by position: 5 price, 3 unlock
	/// level, 4 name, 6 gem price, 7 recommend flag. If several rows match, the last one wins; if
	/// none match, every field keeps its old value. Opens and closes its own connection.
	/// </summary>
	protected void LoadInfo(int id,int index)
	{
		ConnectDB ();
		string sql = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";

		_cmd=new SqliteCommand(sql,_conn);
		_cmd.Parameters.AddWithValue("@id", id);
		_cmd.Parameters.AddWithValue("@rank", index);
		_reader=_cmd.ExecuteReader();

		while(_reader.Read())
		{
			txtPrice.text=_reader.GetInt32(5).ToString();
			price=_reader.GetInt32(5);
			levelUnlock=_reader.GetInt32(3);
			_nameItem=_reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Ignored while an upgrade effect plays. A locked slot opens the shared info popup titled with
	/// the item name. A maxed slot (best icon showing) does nothing. Otherwise it opens the upgrade
	/// popup and plays the click sound.
	/// </summary>
	public void ClickButton()
	{
		if(UpgradeManage.isEffectUpgrade)
			return;
		if (!unlock) {
			UpgradeManage.intance.PopupInfo.SetActive (true);
			UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade> ().txtTitle.text = _nameItem;
			return;
		}

		if (iconBest.active)
			return;
		
		OnShowPopupUpgrade ();

		SoundManager.instance.SoundButtonClick();
	}

	/// <summary>
	/// Hands this slot, the prices, the product id and the name to the popup, then fills txt fields
	/// by type. Pans and the beer machine show rank numbers in txt1/txt2 and column-2 values in
	/// txt3/txt4. Dishes put column-2 values in txt1/txt2. Ingredients show the current and next
	/// column-2 values.
	/// </summary>
	private void OnShowPopupUpgrade()
	{
		infoProduct = popupInfo.GetComponent<SetInforProduct9> ();
		infoProduct.dragProduct=this;
		infoProduct._price = price;
        infoProduct._priceGem = priceGem;
		infoProduct.idProductItem = idProduct;
		infoProduct.nameItem.text = _nameItem;

		switch (_type9) {

		case Product_Type9.WafflePan:
			infoProduct._typeName = _type9;
			txt1.text = GameSetting.Round_Pan_Num.ToString();
			txt2.text = (GameSetting.Round_Pan_Num + 1).ToString ();
			ShowInfo (idProduct, GameSetting.Round_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Round_Pan_Num + 1, txt4);
			// setNew is parsed from the label text, so the next rank's column-2 value must be an
			// integer. If ShowInfo finds no row, the label keeps its earlier text and that text is
			// what gets parsed.
			infoProduct.setNew = int.Parse (txt4.text);
			break;

		case Product_Type9.CookiePan:
			infoProduct._typeName = _type9;
			txt1.text = GameSetting.Square_Pan_Num.ToString();
			txt2.text = (GameSetting.Square_Pan_Num + 1).ToString ();
			ShowInfo (idProduct, GameSetting.Square_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Square_Pan_Num + 1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;

		case Product_Type9.WaffleDish:
			infoProduct._typeName = _type9;
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
			break;

		case Product_Type9.CookieDish:
			infoProduct._typeName = _type9;
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
			break;

		case Product_Type9.Waffle:
			infoProduct._typeName = _type9;
			// Level 0 has no rank row to read, so "0" is written directly; the next value always
			// comes from rank level+1.
			if(CreamData.WaffleUp>0)
			{
				ShowInfo (idProduct, CreamData.WaffleUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.WaffleUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.CookieDough:
			infoProduct._typeName = _type9;
			if(CreamData.CookieUp>0)
			{
				ShowInfo (idProduct, CreamData.CookieUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			
			ShowInfo (idProduct, CreamData.CookieUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.Sauce:
			infoProduct._typeName = _type9;
			if(CreamData.SauceUp>0)
			{
				ShowInfo (idProduct, CreamData.SauceUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.SauceUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.Cherry:
			infoProduct._typeName = _type9;
			if(CreamData.CherryUp>0)
			{
				ShowInfo (idProduct, CreamData.CherryUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.CherryUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.Beer:
			infoProduct._typeName = _type9;
			if(CreamData.BeerUp>0)
			{
				ShowInfo (idProduct, CreamData.BeerUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.BeerUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			
			break;
		

		case Product_Type9.BeerMachine:
			infoProduct._typeName = _type9;
			txt1.text =CreamData.BeerMachineUp.ToString();
			txt2.text = (CreamData.BeerMachineUp+ 1).ToString ();
			ShowInfo (idProduct, CreamData.BeerMachineUp, txt3);
			ShowInfo (idProduct, CreamData.BeerMachineUp + 1, txt4);
			// Here setNew comes from txt2, the next rank number itself, not the column-2 value
			// that ShowInfo put in txt4.
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.CreamCookie:
			infoProduct._typeName = _type9;
			if(CreamData.CreamCookieUp>0)
			{
				ShowInfo (idProduct, CreamData.CreamCookieUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.CreamCookieUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.Chocolate:
			infoProduct._typeName = _type9;
			if(CreamData.ChocolateUp>0)
			{
				ShowInfo (idProduct, CreamData.ChocolateUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.ChocolateUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.Sprinkes:
			infoProduct._typeName = _type9;
			if(CreamData.SprinkesUp>0)
			{
				ShowInfo (idProduct, CreamData.SprinkesUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.SprinkesUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;

		case Product_Type9.CreamWaffle:
			infoProduct._typeName = _type9;
			if(CreamData.CreamWaffleUp>0)
			{
				ShowInfo (idProduct, CreamData.CreamWaffleUp, txt1);
			}
			else
			{
				txt1.text="0";
			}
			ShowInfo (idProduct, CreamData.CreamWaffleUp + 1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		}
	
		// Assigned again after the switch so every type, including any without a case, passes its
		// type to the popup before it opens.
		infoProduct._typeName=_type9;
		popupInfo.SetActive (true);
	}

	/// <summary>
	/// Reruns the whole Start setup: levels are reread from CreamData, the database is queried
	/// again, and the visuals, name and tint are redone.
	/// </summary>
	public void updateGrade()
	{
		Start ();
	}

	/// <summary>
	/// Same unlock, affordability and recommend logic as the end of Start, but it uses the
	/// levelUnlock, price, priceGem and indexRecoment already loaded, without touching the
	/// database.
	/// </summary>
	public void updateState()
	{
		if (GameConstan.GetLevelOpen ()>= levelUnlock ) {
			unlock=true;
			SetStatusActive ();
            int coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int giftGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemConvert = (price - coin) / GameConstan.exchangeRate;
                if (coin + giftGem < price)
                {
                    SetStatusDeacive();
                }
            }

        } else {
			SetStatusDeacive ();
			animate.enabled =false;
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

   private string GetNameItem()
	{
		string name=string.Empty;
		return name;
	}

	/// <summary>
	/// Writes column 2 of the row matching product id and rank into the given label. It uses the
	/// same connection open and close sequence as LoadInfo, and with no match the label is left
	/// unchanged.
	/// </summary>
	protected void ShowInfo(int id,int index,Text txt)
	{
		ConnectDB ();
		string sql = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";

		_cmd=new SqliteCommand(sql,_conn);
		_cmd.Parameters.AddWithValue("@id", id);
		_cmd.Parameters.AddWithValue("@rank", index);
		_reader=_cmd.ExecuteReader();
		
		while(_reader.Read())
		{
			txt.text=_reader.GetInt32(2).ToString();
		}
		
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Looks the sprite up by key in GameSetting.listCream. A missing key gives null, and any
	/// exception, such as one from a null name, is swallowed and also returns null.
	/// </summary>
	public Sprite LoadImage(string name)
	{
		Sprite spr = null;
		try
		{
			GameSetting.listCream.TryGetValue(name,out spr);
		}
		catch (Exception)
		{
		}

		return spr;
	}

	/// <summary>
	/// The tag look comes from sprites held by UIUpgrade.instance; the price label's parent must
	/// carry an Image.
	/// </summary>
	protected void SetStatusActive()
	{
		txtPrice.transform.parent.GetComponent<Image> ().sprite = UIUpgrade.instance.sprEnable;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color=Color.white;
	}

	protected void SetStatusDeacive()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite=UIUpgrade.instance.sprDisable;
		coinIcon.sprite = UIUpgrade.instance.coinDeactive;
		txtPrice.color=Color.gray;
	}

    /// <summary>
    /// Uses the active coin icon and white text like SetStatusActive, but with the recommend
    /// background sprite.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Coins are capped at the price, and the gems needed are the coin shortfall divided by
    /// exchangeRate, rounded up. For example, price 500, coins 120 and rate 100 give a shortfall of
    /// 380 and (380+99)/100 = 4 gems. The gem price is added on top.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = System.Math.Min(GameConstan.GetCoin(), price);
        int giftGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gemConvert = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // If coins plus spare gems cover the price, confirming pays both currencies and runs the
        // upgrade; otherwise confirming closes the dialog and opens the gem popup.
        if (coin + giftGem >= price)
        {
            uiPopupNotEnough.onSetData(price, gemConvert + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                // infoProduct is assigned only in OnShowPopupUpgrade, so this callback depends on
                // the upgrade popup having been opened from this slot first.
                GameConstan.BuyUpgrade(coin, gemConvert + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            uiPopupNotEnough.onSetData(price, gemConvert + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
