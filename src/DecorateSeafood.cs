/*
 * A Unity popup for buying and choosing decorations for one slot of a seafood shop, where the slot
 * is picked by _typeName. On enable it animates in, fills three item cells with sprites, prices
 * and owned state, and marks which of four variants is in use. Buying spends coin and gem
 * directly, or, when coin is short, opens a conversion popup whose button later calls BuySuccess
 * with the shortfall priced in gems. A purchase saves ownership, sets the scene object's sprite,
 * stores a wait-end time in PlayerPrefs and closes the panel. Choosing an item switches the scene
 * sprite and the saved selection.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DecorateSeafood : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable, so it points at the most recently opened panel.
	/// </summary>
	public static DecorateSeafood instance;
	/// <summary>
	/// Every switch below maps this value to a data key prefix and to one of the scene objects.
	/// </summary>
	public Decorate_Type _typeName;

	/// <summary>
	/// Dim backdrop, faded in on open and hidden at once on close.
	/// </summary>
	[SerializeField] Image imgBlack;
	/// <summary>
	/// Item arrays are indexed by item number minus one (items 1..3), while check has four entries
	/// where 0 is the default variant.
	/// </summary>
	public Image[] ListImageItem;
	public Text[] txtPriceCoin;
	public Text[] txtPriceGem;
	public GameObject[] groupCoin;
	public GameObject[] groupGem;
	public GameObject[] check;
	/// <summary>
	/// Each slot object is expected to have a ClickDecorateSeafood on child 0 and a
	/// CountTimeDecorate on child 1.
	/// </summary>
	public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
	string nameImage;

	public GameObject popupBuyTime;
	public ConvertDecorate PopupConvert;
	public Button btnBuyConvert;

	bool isLock;

	public Text txtCoin, txtGem;

	/// <summary>
	/// Scale is reset to one first because Close leaves it at endScale. SetUpdate(true) lets the
	/// tweens run even when Time.timeScale is zero.
	/// </summary>
	void OnEnable(){
		instance = this;
		transform.localScale = Vector3.one;
		imgBlack.gameObject.SetActive (true);
		GameSupport.GameSupportUI.OnSetAlphaImage (imgBlack, 0f);
		transform.DOScale (GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(()=>{
			transform.DOScale (GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount,GameSupport.GameSupportUI.timeFade).SetUpdate(true);
		});
		CreatListItem ();
		UpdateCoinGem ();
		SoundManager.instance.SoundButtonClick ();
	}

	void Start(){
		
	}

	/// <summary>
	/// The panel is deactivated only after the shrink tween completes.
	/// </summary>
	public void Close(){
		imgBlack.gameObject.SetActive (false);
        transform.DOScale (GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(()=>{
			gameObject.SetActive (false);
		});	
		SoundManager.instance.SoundButtonClosed ();
	}

	/// <summary>
	/// Ownership keys and image prefixes differ for Table ("chair" images) and Flower ("plant"
	/// images). The other slots use the key as the image prefix.
	/// </summary>
	public void CreatListItem()
	{
		switch(_typeName)
		{
		case Decorate_Type.LeftCounter:
			{
				LoadInforItem (DecorateSeafoodData._nameBottle,DecorateSeafoodData._nameBottle);
				break;
			}
		case Decorate_Type.RightCounter:
			{
				LoadInforItem (DecorateSeafoodData._nameChar, DecorateSeafoodData._nameChar);
				break;
			}
		case Decorate_Type.Table:
			{
				LoadInforItem (DecorateSeafoodData._nameTable, "chair");
				break;
			}
		case Decorate_Type.Flower:
			{
				LoadInforItem (DecorateSeafoodData._nameTree, "plant");
				break;
			}
		case Decorate_Type.Machine:
			{
				LoadInforItem (DecorateSeafoodData._namePicture, DecorateSeafoodData._namePicture);
				break;
			}
		default:
			break;

		}
	}

	/// <summary>
	/// indexItem is the 1-based item number, since CheckPriceItem reads the price arrays at index -
	/// 1.
	/// </summary>
	public void ClickBuyItem(int indexItem)
	{
		switch(_typeName)
		{
		case Decorate_Type.LeftCounter:
			{
				CheckPriceItem (indexItem,DecorateSeafoodData._nameBottle,_leftCounter,DecorateSeafoodData._nameBottle);
				break;
			}
		case Decorate_Type.RightCounter:
			{
				CheckPriceItem (indexItem,DecorateSeafoodData._nameChar,_rightCounter,DecorateSeafoodData._nameChar);
				break;
			}
		case Decorate_Type.Table:
			{
				CheckPriceItem (indexItem,DecorateSeafoodData._nameTable,_table,DecorateSeafoodData._nameTable);
				break;
			}
		case Decorate_Type.Flower:
			{
				CheckPriceItem (indexItem,DecorateSeafoodData._nameTree,_flower,DecorateSeafoodData._nameTree);
				break;
			}
		case Decorate_Type.Machine:
			{
				CheckPriceItem (indexItem,DecorateSeafoodData._namePicture,_machine,DecorateSeafoodData._namePicture);
				break;
			}
		default:
			break;
		}
		SoundManager.instance.SoundButtonClick ();
	}

	/// <summary>
	/// Three outcomes: not enough coin opens the conversion popup, not enough gem opens the store,
	/// otherwise both prices are spent. Example: price 500 coin, balance 320, exchangeRate 10 gives
	/// a shortfall of 180 and gemConvert 18. Integer division truncates, so a shortfall of 185 also
	/// gives 18.
	/// </summary>
	public void CheckPriceItem(int index,string nameKey,GameObject obj,string nameImage)
	{
		if (GameConstan.GetCoin () < DecorateSeafoodData.PriceCoin [index - 1]) {
			int coinConvert = GameConstan.GetCoin ();
			int gemConvert = (DecorateSeafoodData.PriceCoin [index - 1] - GameConstan.GetCoin ()) / GameConstan.exchangeRate;
			PopupConvert.txtCoin.text = coinConvert.ToString ();
			PopupConvert.txtGem.text = gemConvert.ToString ();
			// Clearing the listeners keeps earlier clicks from stacking extra purchases on the
			// same button.
			btnBuyConvert.onClick.RemoveAllListeners ();
			btnBuyConvert.onClick.AddListener (() => {
				BuySuccess (index, nameKey, obj, nameImage,coinConvert,gemConvert);
				PopupConvert.Close ();
			});
			PopupConvert.gameObject.SetActive (true);
		} else {
			// The gem check runs only once coin is enough. Nothing is spent on this branch.
			if (GameConstan.GetGem () < DecorateSeafoodData.PriceGem [index - 1]) {
				GameSetting.ShowConfirmIAP (true);
                                IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;

			} else {
				GameConstan.AddCoin (-DecorateSeafoodData.PriceCoin [index - 1], true);
				GameConstan.AddGem (-DecorateSeafoodData.PriceGem [index - 1], true);
				UnityAnalyticsManager.Coin_spending_customization(DecorateSeafoodData.PriceCoin[index-1]);
				UnityAnalyticsManager.Whisk_spending_customization(DecorateSeafoodData.PriceGem[index-1]);
				UnityAnalyticsManager.Coin_spending(DecorateSeafoodData.PriceCoin[index-1]);
				UnityAnalyticsManager.Whisk_spending(DecorateSeafoodData.PriceGem[index-1]);
				UnityAnalyticsManager.Decoration_made(7);

				// A saved value of 1 marks the item owned. LoadInforItem and CheckItemToUse test
				// it with GetValues > 0.
				DecorateSeafoodData.SetValues (nameKey + string.Empty + index, 1);
				obj.SetActive (true);
				obj.GetComponent<Image> ().enabled = true;
				obj.GetComponent<Image> ().sprite = LoadSprite (nameImage + string.Empty + index);
				// Hides the whole price block, the parent of the coin text, for the bought item.
				txtPriceCoin [index - 1].transform.parent.gameObject.SetActive (false);
				string nameKeyTime = nameKey + string.Empty + index;
				// Stores now plus TimeWait hours as a culture-formatted string. Child 1 gets the
				// same key so its CountTimeDecorate can find this entry.
				PlayerPrefs.SetString ("Dem8" + nameKeyTime, System.DateTime.Now.AddHours(DecorateSeafoodData.TimeWait[index - 1]).ToString ());
				obj.transform.GetChild (1).gameObject.SetActive (true);
				obj.transform.GetChild (1).GetComponent<CountTimeDecorate> ().nameKey = nameKeyTime;
				obj.transform.GetChild (0).GetComponent<ClickDecorateSeafood> ().SetPositionButtonDecorate();
				groupGem [index - 1].SetActive (false);
				groupCoin [index - 1].SetActive (false);

				ScaleImageBuyDone (ListImageItem [index - 1]);
                // Shows only the bought item's checkmark. This method does not call SetImageUse
                // itself.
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
                ClickDecorateSeafood.instance.RefeshItem();
                DecorateSeafoodData.AddLevelDecorate(1);
                Close();
			}
		}
	}

	/// <summary>
	/// Balances are checked again at click time because the popup can stay open while they change.
	/// coin is the whole coin balance taken when the popup opened, and gem is the converted
	/// shortfall. Decoration_made gets 8 here and 7 on the direct path.
	/// </summary>
	public void BuySuccess(int index,string nameKey,GameObject obj,string nameImage,int coin,int gem){
		if (GameConstan.GetCoin() >= coin && GameConstan.GetGem () >= gem) {
			GameConstan.AddCoin (-coin, true);
			GameConstan.AddGem (-gem, true);
			UnityAnalyticsManager.Coin_spending_customization(coin);
			UnityAnalyticsManager.Whisk_spending_customization(gem);
			UnityAnalyticsManager.Coin_spending(coin);
			UnityAnalyticsManager.Whisk_spending(gem);
			UnityAnalyticsManager.Decoration_made(8);

			DecorateSeafoodData.SetValues (nameKey + string.Empty + index, 1);
			obj.SetActive (true);
			obj.GetComponent<Image> ().enabled = true;
			obj.GetComponent<Image> ().sprite = LoadSprite (nameImage + string.Empty + index);
			txtPriceCoin [index - 1].transform.parent.gameObject.SetActive (false);
			string nameKeyTime = nameKey + string.Empty + index;
			PlayerPrefs.SetString ("Dem8" + nameKeyTime, System.DateTime.Now.AddHours(DecorateSeafoodData.TimeWait[index - 1]).ToString ());
			obj.transform.GetChild (1).gameObject.SetActive (true);
			obj.transform.GetChild (1).GetComponent<CountTimeDecorate> ().nameKey = nameKeyTime;
			obj.transform.GetChild (0).GetComponent<ClickDecorateSeafood> ().SetPositionButtonDecorate();
			groupGem [index - 1].SetActive (false);
			groupCoin [index - 1].SetActive (false);

			ScaleImageBuyDone (ListImageItem [index - 1]);
			for (int i = 0; i < 4; i++) {
				if (i == index) {
					check [i].SetActive (true);
				} else {
					check [i].SetActive (false);
				}

			}
			SoundManager.instance.Sound_Buy_Decorate ();
			ClickDecorateSeafood.instance.RefeshItem ();
			DecorateSeafoodData.AddLevelDecorate (1);
			Close ();
		} else {
			GameSetting.ShowConfirmIAP (true);
		}
	}

	/// <summary>
	/// Every slot reads the same DecorateSeafoodData price arrays, and only the first three
	/// entries.
	/// </summary>
	public void LoadInforItem(string nameKey,string nameImage)
	{
		for (int i = 0; i < 3; i++) {
			ListImageItem[i].sprite = LoadSprite (nameImage + string.Empty + (i + 1));
		}

		// If both prices are nonzero, none of the first three branches runs and the groups keep
		// their previous state.
		for (int j = 0; j < 3; j++) {
			if (DecorateSeafoodData.PriceCoin [j] == 0) {
				groupCoin [j].SetActive (false);
				groupGem [j].SetActive (true);
				txtPriceGem [j].text = DecorateSeafoodData.PriceGem [j].ToString ();
			}
			if (DecorateSeafoodData.PriceGem [j] == 0) {
				groupCoin [j].SetActive (true);
				groupGem [j].SetActive (false);
				txtPriceCoin [j].text = DecorateSeafoodData.PriceCoin [j].ToString ();
			}
			// Both zero: the second branch has already hidden the gem group, and the coin label
			// now reads "Free".
			if (DecorateSeafoodData.PriceGem [j] == 0 && DecorateSeafoodData.PriceCoin [j] == 0) {
				groupCoin [j].SetActive (true);
				txtPriceCoin [j].text = "Free";
			}

			// Owned items hide the whole price area, the parent of the coin group.
			if (DecorateSeafoodData.GetValues (nameKey + string.Empty + (j + 1)) > 0) {
				groupCoin [j].transform.parent.gameObject.SetActive (false);
			} else {
				groupCoin [j].transform.parent.gameObject.SetActive (true);
			}
		}
		// GetImageUse gives the selected variant, 0 to 3. Any other value leaves every checkmark
		// off.
		for (int j = 0; j < 4; j++) {
			if (j == DecorateSeafoodData.GetImageUse (nameKey)) {
				check [j].SetActive (true);
			} else {
				check [j].SetActive (false);
			}

		}
	}

	/// <summary>
	/// Returns null when the name is not in GameSetting.listSeafood. Any exception from the lookup
	/// is swallowed and also yields null.
	/// </summary>
	public Sprite LoadSprite(string name){
		Sprite sp = null;
		try {
			
			GameSetting.listSeafood.TryGetValue (name, out sp);
		} catch (System.Exception) {
			
		}
		return sp;
	}

	/// <summary>
	/// Pops the image to 1.2 and back over 0.2 s each. setUseEstimatedTime(true) keeps it running
	/// when the game is paused.
	/// </summary>
	void ScaleImageBuyDone(Image img){
		LeanTween.scale (img.gameObject, new Vector3 (1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(()=>{
			LeanTween.scale (img.gameObject, new Vector3 (1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
		});; 

	}
	/// <summary>
	/// idItem ranges from 0, the default look, to 3.
	/// </summary>
	public void ClickUseItem(int idItem)
	{
		switch(_typeName)
		{
		case Decorate_Type.LeftCounter:
			{
				CheckItemToUse (idItem,_leftCounter,DecorateSeafoodData._nameBottle,DecorateSeafoodData._nameBottle);
				break;
			}
		case Decorate_Type.RightCounter:
			{
				CheckItemToUse (idItem,_rightCounter,DecorateSeafoodData._nameChar,DecorateSeafoodData._nameChar);
				break;
			}
		case Decorate_Type.Table:
			{
				CheckItemToUse (idItem,_table,DecorateSeafoodData._nameTable,DecorateSeafoodData._nameTable);
				break;
			}
		case Decorate_Type.Flower:
			{
				CheckItemToUse (idItem,_flower,DecorateSeafoodData._nameTree,DecorateSeafoodData._nameTree);
				break;
			}
		case Decorate_Type.Machine:
			{
				CheckItemToUse (idItem,_machine,DecorateSeafoodData._namePicture,DecorateSeafoodData._namePicture);
				break;
			}
		default:
			break;
		}
	}

	/// <summary>
	/// Variant 0 is always selectable. If it has no sprite, the Image is disabled and the slot
	/// shows empty. Variants 1 to 3 change nothing unless owned. obj is never activated here.
	/// </summary>
	void CheckItemToUse(int id , GameObject obj,string nameKey, string nameImageLoad){
		switch (id) {
		case 0:
			if (LoadSprite (nameImageLoad + id) == null) {
				obj.GetComponent<Image> ().enabled = false;
			} else {
				obj.GetComponent<Image> ().sprite = LoadSprite (nameImageLoad + id);
			}
			for (int i = 0; i < 4; i++) {
				if (i == 0) {
					check [i].SetActive (true);
					DecorateSeafoodData.SetImageUse (nameKey, 0);
				} else {
					check [i].SetActive (false);
				}
			}
			break;
		case 1:
		case 2:
		case 3:
			if (DecorateSeafoodData.GetValues (nameKey + id) > 0) {
				obj.GetComponent<Image> ().enabled = true;
				obj.GetComponent<Image> ().sprite = LoadSprite (nameImageLoad + id);
				for (int i = 0; i < 4; i++) {
					if (i == id) {
						check [i].SetActive (true);
						DecorateSeafoodData.SetImageUse (nameKey, i);
					} else {
						check [i].SetActive (false);
					}
				}
			} else {
				return;
			}
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Enum GetHashCode returns the underlying value. The first food manager found in this order
	/// sets the offset, in steps of 5. Example: enum value 2 with only FoodManage4 present gives
	/// 12. With no manager the result is 0.
	/// </summary>
	int GetIDPN(){
		if (FoodManage.instance) {
			return _typeName.GetHashCode ();
		}
		if (FoodManager8.intance) {
			return _typeName.GetHashCode () + 5;
		}
		if (FoodManage4.instance) {
			return _typeName.GetHashCode () + 10;
		}
		if (FoodManage1.instance) {
			return _typeName.GetHashCode () + 15;
		}
		if (FoodManage2.instance) {
			return _typeName.GetHashCode () + 20;
		}
		if (FoodManager7.intance) {
			return _typeName.GetHashCode () + 25;
		}
		if (FoodManager6.instance) {
			return _typeName.GetHashCode () + 30;
		}
		if (FoodManager5.instance) {
			return _typeName.GetHashCode () + 35;
		}
		return 0;
	}
    /// <summary>
    /// Called only from OnEnable. Purchases close the panel instead of refreshing these labels.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();

    }
}
