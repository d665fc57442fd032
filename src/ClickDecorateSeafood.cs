/*
 * Drives one decoration slot in the scene. Start and RefeshItem read saved progress to choose the
 * sprite on the parent image and whether the countdown icon shows, and they may add this slot's
 * bonus to the shared GameSetting totals. LoadPercentItem refreshes those bonus values from the
 * DecorateSeafood table each time the object is enabled. A click in decorate mode refreshes the
 * slot, tells the popup its type and loads price rows into the DecorateSeafoodData arrays. It then
 * opens either the buy-time panel, when a countdown exists, or the decorate popup. Each database
 * method opens its connection through ConnectDB and closes it at its end.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class ClickDecorateSeafood : MonoBehaviour, IPointerClickHandler
{
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	/// <summary>
	/// Assigned in Awake, so with several slots in the scene this refers to whichever slot woke
	/// last.
	/// </summary>
	public static ClickDecorateSeafood instance;
	public Decorate_Type _type;
	/// <summary>
	/// Set by CheckItemToUse when a countdown key exists for ranks 1 to 3; indexItemCountTime holds
	/// that rank minus one.
	/// </summary>
	private bool isCountTime;
	private int indexItemCountTime;
	public GameObject popupDecorate;
	public GameObject iconTime;
	private DecorateSeafood _decorateCake;
	public BuyTimeDecorate _buyTimeDecorate;
	private string path = string.Empty;
	private string keyCountTime;
	private Image _this_image;
	private Image _parent_this_image;
	/// <summary>
	/// Start position captured once, so SetPositionButtonDecorate offsets from it and repeated
	/// calls land in the same place.
	/// </summary>
	private Vector3 _vec_image = Vector3.zero;
	private CountTimeDecorate _count_time;

	void Awake ()
	{
		instance = this;
	}

	private void ConnectDB ()
	{
		try {
			// Desktop and editor builds keep the database beside dataPath; mobile builds keep it
			// in persistentDataPath.
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
				path = Application.dataPath + "/" + GameConstan.dataName;
			} else {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}

			// When no copy exists yet, the file is read from the APK assets URL and written out;
			// the empty loop blocks until the read completes.
			if (!File.Exists (path)) {
				WWW loadDB = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);  // this is the path to your StreamingAssets in android
				while (!loadDB.isDone) {
				}
				File.WriteAllBytes (path, loadDB.bytes);
			}

			// A path saved in PlayerPrefs is used only if that file still exists; otherwise the
			// copy at path is used.
			if (PlayerPrefs.HasKey ("PATH_DATABASE1.1.1") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1.1.1"))) {
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1.1.1"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}
			_conn.Open ();
		}
		catch (System.Exception error) {
			// Failures are only logged, and the caller goes on with whatever _conn holds.
			Debug.Log (error.ToString ());
		}
	}

	private void LoadPriceItem (int index)
	{
		// Row n of the result fills index n of each price array, taking columns 3, 4, 5 and 8 by
		// position.
		int i = 0;
		ConnectDB ();
		string queryString = "select * from DecorateSeafood where IdItem=" + index;
		_cmd = new SqliteCommand (queryString, _conn);
		_reader = _cmd.ExecuteReader ();
		while (_reader.Read ()) {
			DecorateSeafoodData.PriceCoin [i] = _reader.GetInt32 (3);
			DecorateSeafoodData.PriceGem [i] = _reader.GetInt32 (4);
			DecorateSeafoodData.PriceTime [i] = _reader.GetInt32 (5);
			DecorateSeafoodData.TimeWait [i] = _reader.GetInt32 (8);
			i++;
		}

		// With a countdown found at rank index 1, the panel gets PriceTime[1], which is the second
		// row read.
		if (isCountTime || iconTime.activeSelf) {
			_buyTimeDecorate.priceTime = DecorateSeafoodData.PriceTime [indexItemCountTime];
			_buyTimeDecorate.keyCountTime = keyCountTime;
			_buyTimeDecorate.type = _type;
			_buyTimeDecorate.gameObject.SetActive (true);
		} else {
			popupDecorate.SetActive (true);
		}
		_reader.Close ();
		_conn.Close ();

	}

	private void LoadPercentItem ()
	{
		ConnectDB ();
		// Rank 1 of IdItem 1 feeds the fields ending in 1, used by the counters; rank 1 of IdItem
		// 3 feeds those ending in 2. If several rows match, the last one read wins.
		string queryString = "select * from DecorateSeafood where IdItem = 1 and Rank = 1";
		_cmd = new SqliteCommand (queryString, _conn);
		_reader = _cmd.ExecuteReader ();
		while (_reader.Read ()) {
			GameSetting.PercentWisk1 = _reader.GetInt32 (6);
			GameSetting.PercentCoinAll1 = _reader.GetInt32 (7);
			GameSetting.PercentCoinItem1 = _reader.GetInt32 (9);
		}

		queryString = "select * from DecorateSeafood where IdItem = 3 and Rank = 1";
		_cmd = new SqliteCommand (queryString, _conn);
		_reader = _cmd.ExecuteReader ();
		while (_reader.Read ()) {
			GameSetting.PercentWisk2 = _reader.GetInt32 (6);
			GameSetting.PercentCoinAll2 = _reader.GetInt32 (7);
			GameSetting.PercentCoinItem2 = _reader.GetInt32 (9);
		}
		_reader.Close ();
		_conn.Close ();
	}

	void OnEnable ()
	{
		// OnEnable runs before Start on first activation, so the percent values are loaded before
		// Start reaches CheckPercentCoinGem.
		LoadPercentItem ();
	}

	// Use this for initialization
	void Start ()
	{
		_this_image = gameObject.GetComponent<Image> ();
		_vec_image = _this_image.transform.localPosition;
		_parent_this_image = gameObject.transform.parent.GetComponent<Image> ();
		_count_time = iconTime.GetComponent<CountTimeDecorate> ();
		_decorateCake = popupDecorate.GetComponent<DecorateSeafood> ();
		if (GameSetting.isDecorate) {
			_this_image.enabled = true;
		} else {
			_this_image.enabled = false;
		}
		RefeshItem ();
		UIDecorateControl.instace.UpdatePercent ();
	}

	private void CheckItemToUse (string nameKey, string nameImageLoad)
	{
		isCountTime = false;
		// The first existing countdown key among ranks 1 to 3 wins; its key and zero-based index
		// are kept for the sprite and the price lookup.
		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.HasKey ("Dem8" + nameKey + (i + 1))) {
				_count_time.nameKey = nameKey + (i + 1);
				isCountTime = true;
				indexItemCountTime = i;
				keyCountTime = "Dem8" + nameKey + (i + 1);
				if (GameSetting.isDecorate) {
					iconTime.SetActive (true);
				} else {
					iconTime.SetActive (false);
				}
				break;
			}
		}

		if (!isCountTime) {
			iconTime.SetActive (false);
		}

		// For ranks 0 to 3, the first owned rank with an image choice shows that image. If rank 0
		// has none, the parent is hidden, except for Table and Flower, which show the base sprite.
		// For example, rank 0 unowned, rank 2 owned and image use 2: rank 0 hides the parent or
		// shows sprite 0, then rank 2 shows the sprite ending in 2.
		for (int i = 0; i < 4; i++) {
			if (DecorateSeafoodData.GetValues (nameKey + i) > 0) {
				SetPositionButtonDecorate ();
				if (DecorateSeafoodData.GetImageUse (nameKey) > 0) {
					_parent_this_image.enabled = true;
					string img_name = nameImageLoad + DecorateSeafoodData.GetImageUse (nameKey);
					_parent_this_image.sprite = LoadSprite (img_name);
					break;
				} else {
					if (i == 0) {
						if (_type != Decorate_Type.Table && _type != Decorate_Type.Flower)
							_parent_this_image.enabled = false;
						else {
							_parent_this_image.sprite = LoadSprite (nameImageLoad + 0);
						}
					}
				}
			} else {
				if (i == 0) {
					if (_type != Decorate_Type.Table && _type != Decorate_Type.Flower)
						_parent_this_image.enabled = false;
					else {
						_parent_this_image.sprite = LoadSprite (nameImageLoad + 0);
					}
				}
			}
		}

		// In decorate mode, a running countdown overrides the chosen sprite; index 1 shows the
		// sprite ending in 2.
		if (GameSetting.isDecorate) {
			if (isCountTime || iconTime.activeSelf) {
				_parent_this_image.enabled = true;
				string img_name = nameImageLoad + (indexItemCountTime + 1);
				_parent_this_image.sprite = LoadSprite (img_name);
			}
		}

		// Once the lock is set, later refreshes stop adding bonuses.
		if (!GameSetting.isLockAddPercent)
			CheckPercentCoinGem (nameKey);
	}

	public void SetPositionButtonDecorate ()
	{
		// Moves the button 50 units left and up from its start, shrinks it to 50 by 50 and shows
		// its first child image.
		_this_image.transform.localPosition = new Vector3 (_vec_image.x - 50f, _vec_image.y + 50, 0);
		_this_image.rectTransform.sizeDelta = new Vector2 (50, 50);
		if (_this_image.transform.childCount > 0) {
			_this_image.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		}
	}

	private void CheckPercentCoinGem (string nameKey)
	{
		if (GameSetting.isEndlessLv)
			return;
		
		// The counter is static and shared by all slots; the call that brings it to 5 sets the
		// lock.
		if (GameSetting.countAddPercent <= 5) {
			GameSetting.countAddPercent++;
			if (GameSetting.countAddPercent == 5)
				GameSetting.isLockAddPercent = true;
		}

		// Counts ranks 0 to 3 that are owned and whose countdown has finished. One or more adds
		// the item bonuses; three or more also adds the full-set coin bonus. With three such ranks
		// on LeftCounter, wisk gains PercentWisk1 and coin gains PercentCoinItem1 plus
		// PercentCoinAll1.
		int count = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++) {
			bool isCount = SupportDecorate.CheckFinishTimeDecorate ("Dem8" + nameKey + i);
			if (DecorateSeafoodData.GetValues (nameKey + i) > 0 && isCount) {
				count++;
			}
		}

		if (count > 0) {
			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			} else {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		} 
		if (count >= 3) {
			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			} else {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull = true;
		}
	}

	public void CheckPercentCoinGemAll ()
	{
		// Totals restart from zero. Each group call resets both flags, so after this method they
		// reflect only the picture group.
		GameSetting.PercentTotalWisk = 0;
		GameSetting.PercentTotalCoin = 0;
		CheckPercentCoinGem2 (DecorateSeafoodData._nameChar);
		CheckPercentCoinGem2 (DecorateSeafoodData._nameBottle);
		CheckPercentCoinGem2 (DecorateSeafoodData._nameTable);
		CheckPercentCoinGem2 (DecorateSeafoodData._nameTree);
		CheckPercentCoinGem2 (DecorateSeafoodData._namePicture);

	}

	private void CheckPercentCoinGem2 (string nameKey)
	{
		int count = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++) {
			bool isCount = SupportDecorate.CheckFinishTimeDecorate ("Dem8" + nameKey + i);
			if (DecorateSeafoodData.GetValues (nameKey + i) > 0 && isCount) {
				count++;
			}
		}
		if (count > 0) {
			// The char and bottle keys take the values ending in 1, matching the RightCounter and
			// LeftCounter slots in RefeshItem.
			if (nameKey == DecorateSeafoodData._nameChar || nameKey == DecorateSeafoodData._nameBottle) {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			} else {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		} 
		if (count >= 3) {
			if (nameKey == DecorateSeafoodData._nameChar || nameKey == DecorateSeafoodData._nameBottle) {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			} else {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull = true;
		}
	}

	public void RefeshItem ()
	{
		// LeftCounter reads the bottle key and RightCounter the char key; any other type does
		// nothing.
		switch (_type) {
		case Decorate_Type.LeftCounter:
			CheckItemToUse (DecorateSeafoodData._nameBottle, DecorateSeafoodData._nameBottle);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse (DecorateSeafoodData._nameChar, DecorateSeafoodData._nameChar);
			break;
		case Decorate_Type.Table:
			CheckItemToUse (DecorateSeafoodData._nameTable, DecorateSeafoodData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse (DecorateSeafoodData._nameTree, DecorateSeafoodData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse (DecorateSeafoodData._namePicture, DecorateSeafoodData._namePicture);
			break;
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{

		if (!GameSetting.isDecorate) {
			return;
		}

		// Clicks are ignored while the countdown box is visible.
		if (_count_time.imgBox.gameObject.activeSelf) {
			return;
		}

		// Refreshing first keeps isCountTime and indexItemCountTime current for LoadPriceItem.
		RefeshItem ();
		_decorateCake._typeName = _type;
		switch (_type) {
		case Decorate_Type.LeftCounter:
			LoadPriceItem (1);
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

	public Sprite LoadSprite (string name)
	{
		Sprite sprite = null;
		try {
			// Returns null when the name is missing from listSeafood or the lookup throws.
			GameSetting.listSeafood.TryGetValue (name, out sprite);

		} catch (System.Exception) {
		}
		return sprite;
	}
}
