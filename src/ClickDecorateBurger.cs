/*
 * Manages one clickable decoration slot in the burger decorate screen. OnEnable reads the bonus
 * percentages from the SQLite DecorateBurger table into GameSetting. Because OnEnable runs before
 * Start, those values are ready when Start calls RefeshItem. RefeshItem reads PlayerPrefs-backed
 * ownership and countdown keys to pick the slot's sprite and timer icon, then adds owned items
 * into GameSetting's bonus totals. A click loads that item's prices and opens either the
 * time-purchase popup or the decorate popup. Each query batch opens its own connection and closes
 * it at the end.
 */
using UnityEngine;
using DG.Tweening;
using Mono.Data.Sqlite;
using System.Data;
using System;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class ClickDecorateBurger : MonoBehaviour, IPointerClickHandler
{
  
	/// <summary>
	/// Connection, command and reader are shared by ConnectDB, LoadPriceItem and LoadPercentItem,
	/// and are replaced on every query.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	/// <summary>
	/// Assigned in Awake, so with several slots in the scene it refers to whichever one woke last.
	/// </summary>
	public static ClickDecorateBurger instance;
	public Decorate_Type _type;
	public GameObject popupDecorate;
	public GameObject iconTime;
	public BuyTimeDecorate _buyTimeDecorate;
	private string path = string.Empty;
	// kiem tra time dem
	private bool isCountTime;
	/// <summary>
	/// Zero-based position (0 to 2) of the first running countdown found by CheckItemToUse. It
	/// indexes PriceTime, and plus one it is the sprite suffix.
	/// </summary>
	private int indexItemCountTime;	
	// lay du lieu so tien
	private DecorateBurger _decorateBurger;
	//xac dinh item
	private string keyCountTime;
	// img item
	private Image _this_image;
	private Image _parent_this_image;
	private CountTimeDecorate _count_time;
	/// <summary>
	/// Original local position captured in Start; SetPositionButtonDecorate offsets from it, so
	/// repeated calls land on the same spot.
	/// </summary>
	private Vector3 _vec_image = Vector3.zero;

	#region Class in Start

	private void Awake() {
		instance = this;
	}

	/// <summary>
	/// Off Android the file lives under the data folder, on Android under the persistent data
	/// folder. When missing, it is copied out of the APK assets through a jar:file URL, blocking
	/// until the download completes. A path saved under the PlayerPrefs key wins if that file
	/// exists. Exceptions are only logged.
	/// </summary>
	private void ConnectDB(){
		try {						
			if(Application.platform != RuntimePlatform.Android){							
				path = Application.dataPath + "/"+ GameConstan.dataName;
			}else{			
				path = Application.persistentDataPath + "/"+ GameConstan.dataName;				
			}
			if (!File.Exists(path))
			{
				WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDB.isDone) { }
				File.WriteAllBytes(path, loadDB.bytes);
			}

			if(PlayerPrefs.HasKey("PATH_DATABASE1.1.1")){

				if(File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1"))){
					_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
				}else{
					_conn = new SqliteConnection("URI=file:" + path);
				}

			}else{
				_conn = new SqliteConnection("URI=file:" + path);
			}		
			_conn.Open();			
		}catch (Exception ex) {
			Debug.Log (ex.ToString ());
		}

	}
	/// <summary>
	/// get Rank and Index Item of Shop Decorate to set Titile Popup Decorate
	/// </summary>
	/// <param name="index">Index.</param>
	private void LoadPriceItem(int index){
		// k advances once per returned row, so the Nth row for this item fills slot N of each
		// DecorateBurgerData array in reader order.
		int k = 0;
		ConnectDB ();
		string sql = "select * from DecorateBurger where IdItem=@idItem";
		_cmd = new SqliteCommand(sql,_conn);
		_cmd.Parameters.AddWithValue("@idItem", index);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){				
			DecorateBurgerData.PriceCoin[k] = _reader.GetInt32(3);
			DecorateBurgerData.PriceGem[k] = _reader.GetInt32(4);
			DecorateBurgerData.PriceTime[k] = _reader.GetInt32(5);

			DecorateBurgerData.TimeWait[k] = _reader.GetFloat(8);
			k++;
		}		
		// The time-purchase popup is chosen when a countdown runs, the timer icon is shown, or
		// tutorial step 3 is active; otherwise the regular decorate popup opens.
		if (isCountTime || iconTime.activeSelf || TutorialDecorate.CurrentStep == 3) {
			// indexItemCountTime comes from the latest CheckItemToUse; OnPointerClick refreshes
			// just before this, so it matches the current countdown.
			_buyTimeDecorate.priceTime = DecorateBurgerData.PriceTime [indexItemCountTime];
			_buyTimeDecorate.keyCountTime = keyCountTime;
			_buyTimeDecorate.type = _type;
			if (TutorialDecorate.CurrentStep == 3) {
				_buyTimeDecorate.keyCountTime = "Dem1car1";
			}
			_buyTimeDecorate.gameObject.SetActive (true);
		} else {
			popupDecorate.SetActive (true);
		}		
		_reader.Close ();
		_conn.Close ();
	}
	/// <summary>
	/// get Percent loai Item
	/// </summary>
	private void LoadPercentItem(){
		// Table
		ConnectDB ();		
		// Item 1 fills the set-1 percentages used for LeftCounter and RightCounter; item 3 fills
		// set 2 for the other types. Only rank 1 rows are read, and if several match the last one
		// wins.
		string sql = "select * from DecorateBurger where IdItem = 1 and Rank = 1";
		_cmd = new SqliteCommand(sql,_conn);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){		
			GameSetting.PercentWisk1 = _reader.GetInt32(6);		
			GameSetting.PercentCoinAll1 = _reader.GetInt32 (7);
			GameSetting.PercentCoinItem1 = _reader.GetInt32 (9);
		}
		// Machine
		string sql2 = "select * from DecorateBurger where IdItem = 3 and Rank = 1";
		_cmd = new SqliteCommand(sql2,_conn);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){		
			GameSetting.PercentWisk2 = _reader.GetInt32(6);		
			GameSetting.PercentCoinAll2 = _reader.GetInt32 (7);
			GameSetting.PercentCoinItem2 = _reader.GetInt32 (9);
		}
		_reader.Close ();
		_conn.Close ();
	}
	#endregion
	#region class run game
	private void OnEnable(){
		LoadPercentItem ();
	}

	/// <summary>
	/// The slot's own Image is shown only in decorate mode, while the parent's Image displays the
	/// chosen decoration sprite.
	/// </summary>
	void Start () {
		_this_image = gameObject.GetComponent<Image> ();
		_vec_image = _this_image.transform.localPosition;
		_parent_this_image = gameObject.transform.parent.GetComponent<Image> ();
		_count_time = iconTime.GetComponent<CountTimeDecorate>();
		_decorateBurger = popupDecorate.GetComponent<DecorateBurger>();
		if(GameSetting.isDecorate){
			_this_image.enabled = true;
		}
		else{
			_this_image.enabled = false;
		}
		RefeshItem ();
		// Called after RefeshItem so the UI reflects the bonus totals just accumulated.
		UIDecorateControl.instace.UpdatePercent ();
	}
		
	#endregion
	/// <summary>
	/// Checks the item to use.
	/// </summary>
	/// <param name="nameKey">Name key.</param>
	/// <param name="nameImageLoad">Name image load.</param>
	private void CheckItemToUse(string nameKey, string nameImageLoad){
		// The first loop takes the lowest i in 1..3 with a "Dem1"+nameKey+i key. For example, if
		// only suffix 2 exists, indexItemCountTime becomes 1 and keyCountTime ends in 2.
		isCountTime = false;
		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.HasKey ("Dem1" + nameKey + (i + 1))) {
				_count_time.nameKey = nameKey + (i + 1);
				isCountTime = true;
				indexItemCountTime = i;
				keyCountTime = "Dem1" + nameKey + (i + 1);
				if(GameSetting.isDecorate){
					iconTime.SetActive(true);
					}else{
					iconTime.SetActive(false);
				}
				break;
			}
		}
		if (isCountTime == false) {
			iconTime.SetActive (false);
		}
		// Any owned flag nameKey+0..3 moves the button aside. A stored image-use index shows that
		// sprite and stops the loop. Otherwise, at i==0, LeftCounter, RightCounter and Flower hide
		// the parent image and other types show sprite suffix 0.
		for (int i = 0; i < 4; i++) {
			if (DecorateBurgerData.GetValues (nameKey + i) > 0) {
				SetPositionButtonDecorate ();
				if (DecorateBurgerData.GetImageUse (nameKey) > 0) {								
					_parent_this_image.enabled = true;					
					_parent_this_image.sprite = LoadSprite (nameImageLoad + DecorateBurgerData.GetImageUse (nameKey));
					break;
				} else {
					if (i == 0) {
						if (_type == Decorate_Type.LeftCounter ||  _type == Decorate_Type.RightCounter || _type == Decorate_Type.Flower) {							
							_parent_this_image.enabled = false;
						}else{
							_parent_this_image.sprite = LoadSprite (nameImageLoad + 0);
						}
					}
				}
			} else {
				if (i == 0) {
					if (_type == Decorate_Type.LeftCounter ||  _type == Decorate_Type.RightCounter || _type == Decorate_Type.Flower) {						
						_parent_this_image.enabled = false;
					}else{
						_parent_this_image.sprite = LoadSprite (nameImageLoad + 0);
					}
				}
			}
		}

		// In decorate mode a running countdown overrides the sprite with the item being timed.
		if(GameSetting.isDecorate){
			if (isCountTime || iconTime.activeSelf) {
				_parent_this_image.enabled = true;
				_parent_this_image.sprite = LoadSprite (nameImageLoad + (indexItemCountTime + 1));			
			}
		}
	
		if (!GameSetting.isLockAddPercent) {
			CheckPercentCoinGem (nameKey);
		}
	}
	// Set Button Decorate 
	public void SetPositionButtonDecorate(){
		// Offsets by (-50, +50) from the original position, shrinks to 50x50 and shows the first
		// child image.
		_this_image.transform.localPosition = new Vector3 (_vec_image.x - 50, _vec_image.y + 50, 0);
		_this_image.rectTransform.sizeDelta = new Vector2(50,50);
		if (_this_image.transform.childCount > 0) {
			_this_image.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		}
	}
	/// <summary>
	/// Check the percent coin gem all car.
	/// </summary>
	private void CheckPercentCoinGem(string nameKey){
		// Neu Endless Lv thi check
		if (GameSetting.isEndlessLv)
			return;
		// Add Percent
		if (GameSetting.countAddPercent <= 5) {
			// The counter climbs to 5 and then sets the lock, so CheckItemToUse adds bonuses on
			// only its first five calls.
			GameSetting.countAddPercent++;
			if (GameSetting.countAddPercent == 5) {
				GameSetting.isLockAddPercent = true;
			}
		}
		// Check Full
		int countItem = 0;
		// These flags describe only the category checked last, since each call resets them.
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;		
		// An item counts when its owned flag is set and its timer check passes.
		for (int i = 0; i < 4; i++) {
			bool isCheckTime = SupportDecorate.CheckFinishTimeDecorate ("Dem1" + nameKey + i);
			if (DecorateBurgerData.GetValues (nameKey + i) > 0 && isCheckTime) {
				countItem += 1;
			} 
		}			
		// Neu co nhieu hon 1 Item
		if (countItem > 0) {			
			// Example: three counted car items add PercentWisk1 and PercentCoinItem1 here, then
			// PercentCoinAll1 below because the count reaches 3.
			if(_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter){
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}else{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		} 
		// full All Item
		if (countItem >= 3) {			
			if(_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter){
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			}else{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}					
			GameSetting.isDecorateFull = true;
		} 
	}
	/// <summary>
	/// Check Percent Coin Gem All.
	/// </summary>
	public void CheckPercentCoinGemAll(){
		// Zeroes both totals and recomputes across all five categories. It skips the lock counter
		// and the endless check that CheckPercentCoinGem applies.
		GameSetting.PercentTotalWisk = 0;
		GameSetting.PercentTotalCoin = 0;
		CheckPercentCoinGem2 (DecorateBurgerData._nameCar);
		CheckPercentCoinGem2 (DecorateBurgerData._nameChar);
		CheckPercentCoinGem2 (DecorateBurgerData._nameFlower);
		CheckPercentCoinGem2 (DecorateBurgerData._nameMachine);
		CheckPercentCoinGem2 (DecorateBurgerData._nameTable);
	}
	private void CheckPercentCoinGem2(string nameKey){
		// Check Full
		int countItem = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;		
		for (int i = 0; i < 4; i++) {
			bool isCheckTime = SupportDecorate.CheckFinishTimeDecorate ("Dem1" + nameKey + i);
			if (DecorateBurgerData.GetValues (nameKey + i) > 0 && isCheckTime) {
				countItem += 1;
			} 
		}			
		// Neu co nhieu hon 1 Item
		if (countItem > 0) {			
			// Selects the bonus set by key name rather than slot type: car and char use set 1,
			// everything else set 2.
			if(nameKey == DecorateBurgerData._nameCar || nameKey == DecorateBurgerData._nameChar){
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}else{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		} 
		// full All Item
		if (countItem >= 3) {			
			if(nameKey == DecorateBurgerData._nameCar || nameKey == DecorateBurgerData._nameChar){
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			}else{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}					
			GameSetting.isDecorateFull = true;
		} 
	}

	/// <summary>
	/// Table, Flower and Machine load sprites under prefixes that differ from their keys.
	/// </summary>
	public void RefeshItem(){
		switch (_type){
		case Decorate_Type.LeftCounter: // xe
			CheckItemToUse (DecorateBurgerData._nameCar,DecorateBurgerData._nameCar);
			break;
		case Decorate_Type.RightCounter: //nguoi ban
			CheckItemToUse (DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
			break;
		case Decorate_Type.Table: // table
			CheckItemToUse (DecorateBurgerData._nameTable, "table");
			break;
		case Decorate_Type.Flower: // thuoc lam
			CheckItemToUse (DecorateBurgerData._nameFlower, "flow");
			break;
		case Decorate_Type.Machine: // May
			CheckItemToUse (DecorateBurgerData._nameMachine, "machine");
			break;
		}
	}
	public void OnPointerClick(PointerEventData eventData){
		if(!GameSetting.isDecorate){
			return;
		}
		// Outside the tutorial, clicks are ignored while the countdown box is visible.
		if(!TutorialDecorate.isTutorial && _count_time.imgBox.gameObject.activeSelf){
			return;
		}
		// Refreshing first updates the countdown state that LoadPriceItem uses to choose a popup.
		RefeshItem ();
		_decorateBurger._typeName = _type;
		switch (_type) {
		case Decorate_Type.LeftCounter:				
			LoadPriceItem (1);
			// At tutorial step 0 the car slot advances to step 1, or to step 4 if its timer icon
			// is visible.
			if(TutorialDecorate.isTutorial && TutorialDecorate.CurrentStep == 0 && !iconTime.activeSelf){				
				TutorialDecorate.instance.SetStep (1);
			}else if(TutorialDecorate.isTutorial && TutorialDecorate.CurrentStep == 0 && iconTime.activeSelf){				
				TutorialDecorate.instance.SetStep (4);
			}
			break;
		case Decorate_Type.RightCounter:
			LoadPriceItem (2);
			break;
		case Decorate_Type.Table:
			LoadPriceItem (3);
			break;
		case Decorate_Type.Flower:
			LoadPriceItem (4);
			break;
		case Decorate_Type.Machine:
			LoadPriceItem (5);
			break;
		}
	}
	/// <summary>
	/// Opens the car item prices without the decorate-mode or countdown checks that OnPointerClick
	/// applies.
	/// </summary>
	public void ClickCarTutorial(){
		LoadPriceItem (1);
		if (TutorialDecorate.isTutorial) {
			TutorialDecorate.instance.SetStep (4);
		}
	}
	public Sprite LoadSprite(string name){
		Sprite img = null;
		try{
			// A name absent from listBurger leaves img null, and any exception is swallowed, so
			// callers may receive null.
			GameSetting.listBurger.TryGetValue(name,out img);
		}catch (Exception){
		}
		return img;
	}
}
