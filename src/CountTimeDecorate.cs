/*
 * Runs a once-per-second countdown for one decoration item and hides the item when the countdown
 * ends. Each tick checks a fixed list of food-manager singletons in order, and the first one that
 * exists sets the PlayerPrefs key prefix. The tick then parses the end time stored under that key
 * and writes the remaining time to txtTime. When the key is missing or the time has passed, the
 * item's image is marked as in use, the object is deactivated and the repeating call is cancelled.
 * On a normal finish it also refreshes the matching click controller, can schedule the done box,
 * and updates the decoration percent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CountTimeDecorate : MonoBehaviour {

	public Text txtTime;
	/// <summary>
	/// Ends in a single digit. DeleteKeyCountTime splits off that digit as the image number, and
	/// the key prefix is joined in front of the whole value.
	/// </summary>
	public string nameKey;
	// Ten item
	string key;
	/// <summary>
	/// Table items get the table sprite in ShowBoxDoneDecorate. Other types hide imgParent instead.
	/// The value is also passed to the done effect.
	/// </summary>
	public Decorate_Type _type_decorate;
	public Button imgBox;
	[SerializeField] Image imgParent;

	void OnEnable()
	{
		// Starts ticking with no delay and repeats every second. The call is re-registered on each
		// enable and is cancelled only where the countdown stops.
		InvokeRepeating ("CountDownTimeFirst", 0, 1);
	}

	void Start () {
		
	}
	private void CountDownTimeFirst()
	{
		// Only the first manager instance found is used. If none exists, key keeps whatever value
		// it held before.
		if (FoodManage.instance) {
			key = "Dem1" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem1" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManage1.instance) {
			key = "Dem4" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem4" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManage2.instance) {
			key = "Dem5" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem5" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManage4.instance) {
			key = "Dem3" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem3" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManager5.instance) {
			key = "Dem8" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem8" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManager6.instance) {
			key = "Dem7" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem7" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManager7.intance) {
			key = "Dem6" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem6" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManager8.intance) {
			key = "Dem2" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem2" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}else if (FoodManager9.instance) {
			key = "Dem9" + nameKey;
			if (!PlayerPrefs.HasKey ("Dem9" + nameKey)) {
				DeleteKeyCountTime ();
				gameObject.SetActive (false);
				CancelInvoke ("CountDownTimeFirst");
				return;
			}
		}      

        // The stored string must be in a format DateTime.Parse accepts.
        DateTime startTime = DateTime.Parse (PlayerPrefs.GetString (key));
		// Rebuilding the date from its parts drops fractions of a second, so the seconds shown
		// tick over cleanly.
		DateTime endItem = new DateTime(startTime.Year,startTime.Month,startTime.Day,startTime.Hour,startTime.Minute,startTime.Second);
		TimeSpan restTime = endItem - DateTime.Now;
		// Folds whole days into hours. For example, 1 day and 3 hours gives "27".
		string days = (restTime.Hours + (restTime.Days * 24)).ToString();
		string minu,seco;
		// Pads to two digits, so 5 minutes shows as "05".
		if (restTime.Minutes >= 10) {
			minu = restTime.Minutes.ToString ();
		}else{
			minu = "0"+restTime.Minutes;
		}
		if (restTime.Seconds >= 10) {
			seco = restTime.Seconds.ToString();
		}else{
			seco = "0"+restTime.Seconds;
		}
		// The hour part is shown only when the TimeSpan's Hours component is positive.
		if (restTime.Hours > 0) {
			txtTime.text = days + ":" + minu +":" + seco;
		} else {
			txtTime.text = minu +":" + seco;
		}
		// All TimeSpan components share one sign, so any negative component means the end time has
		// already passed.
		if (restTime.Days == 0 && restTime.Hours == 0 && restTime.Minutes == 0 && restTime.Seconds == 0) {
			FinishCountTime ();
		}else if (restTime.Days < 0 || restTime.Hours < 0 || restTime.Minutes < 0 || restTime.Seconds < 0) {
			FinishCountTime ();
		}
	}
	/// <summary>
	/// The tutorial step is finished before the item is hidden. It also records the TutorialLevel7
	/// flag.
	/// </summary>
	private void FinishCountTime(){
		if (TutorialDecorate.isTutorial) {			
			TutorialDecorate.instance.FinishTutorialDecorate ();		
			PlayerPrefs.SetInt ("TutorialLevel7", 1);
		}
		// Marks the image as used by calling the data class, then hides the object and stops the
		// ticks.
		DeleteKeyCountTime ();
		gameObject.SetActive (false);
		CancelInvoke ("CountDownTimeFirst");
		RefreshItem ();
		if (GameSetting.isDecorate) {
			Invoke ("ShowBoxDoneDecorate", 0.5f);
			// Outside decorate mode the stored time is kept, so a later enable reaches this method
			// again on its first tick.
			PlayerPrefs.DeleteKey (key);
		}
		if (UIDecorateControl.instace) {
			UIDecorateControl.instace.UpdatePercent ();
		}
	}
	private void ShowBoxDoneDecorate(){
		if (_type_decorate != Decorate_Type.Table) {
			// Non-table items hide their parent image. A table instead shows the table sprite
			// whose name ends in 0.
			imgParent.enabled = false;
		} else {
			LoadImageTable ();		
		}	
		imgBox.gameObject.SetActive (true);
		// The click handler plays the done effect for this decoration type, then hides the box.
		imgBox.onClick.AddListener (() => {
			UIDecorateControl.instace.RunEffectDecorateDone (_type_decorate);		
			imgBox.gameObject.SetActive (false);
		});
	}
	/// <summary>
	/// Deletes the key count time.
	/// </summary>
	private void DeleteKeyCountTime(){		
		// Needs at least two characters so that a name part remains. For "ab3", this calls
		// SetImageToUse("ab", "3"). int.Parse throws if the last character is not a digit.
		if (nameKey.Length > 1) {
			string strWhole = nameKey;
			int length = strWhole.Length;
			string nameNumber = strWhole.Substring (length - 1);
			string nameString = strWhole.Substring (0, length - 1);
			SetImageToUse (nameString, nameNumber);
		}
	}
	/// <summary>
	/// Sets the image to the use.
	/// </summary>
	/// <param name="strKey">String key.</param>
	/// <param name="strNumber">String number.</param>
	private void SetImageToUse(string strKey, string strNumber){
		// Goes to the data class of the first manager found. The order of these checks differs
		// from CountDownTimeFirst, but only one manager is expected to exist.
		if (FoodManage.instance) {
			DecorateBurgerData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManager8.intance) {
			DecorateCakeData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManage4.instance) {
			DecorateSushiData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManage1.instance) {
			DecorateMexicanData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManage2.instance) {
			DecorateDonutData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManager7.intance) {
			DecorateSubwayData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManager6.instance) {
			DecoratePizzaData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManager5.instance) {
			DecorateSeafoodData.SetImageUse (strKey, int.Parse (strNumber));
		}else if (FoodManager9.instance) {
			DecorateCreamData.SetImageUse (strKey, int.Parse (strNumber));
		}
	}
	/// <summary>
	/// Refreshs the item. CheckPercentCoinGem
	/// </summary>
	private void RefreshItem(){
		// Only the first controller found is refreshed, so its coin and gem percentages can react
		// to the finished item.
		if (ClickDecorateBurger.instance) {
			ClickDecorateBurger.instance.CheckPercentCoinGemAll ();
		} else if (ClickDecorateCake.instance) {
			ClickDecorateCake.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecorateSushi.instance) {
			ClickDecorateSushi.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecorateMexican.instance) {
			ClickDecorateMexican.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecorateDonut.instance) {
			ClickDecorateDonut.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecorateSubway.instance) {
			ClickDecorateSubway.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecoratePizza.instance) {
			ClickDecoratePizza.instance.CheckPercentCoinGemAll ();
		}else if (ClickDecorateSeafood.instance) {
			ClickDecorateSeafood.instance.CheckPercentCoinGemAll ();
		}
	}
	private void LoadImageTable(){
		string nameA = string.Empty;
		if (FoodManage.instance) {
			// Uses the table name with suffix 0 as the lookup key in that food's sprite
			// dictionary.
			nameA = DecorateBurgerData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listBurger, nameA);
		} else if (FoodManage1.instance) {
			nameA =  DecorateMexicanData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listMexican, nameA);
		}else if (FoodManage2.instance) {
			nameA = DecorateDonutData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listDonut, nameA);
		}else if (FoodManage4.instance) {
			nameA = DecorateSushiData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listSushi, nameA);
		}else if (FoodManager5.instance) {
			nameA = DecorateSeafoodData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listSeafood, nameA);
		}else if (FoodManager6.instance) {
			nameA = DecoratePizzaData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listPizza, nameA);
		}else if (FoodManager7.intance) {
			nameA = DecorateSubwayData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listSubway, nameA);
		}else if (FoodManager8.intance) {
			nameA = DecorateCakeData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listCake, nameA);
		}else if (FoodManager9.instance) {
			nameA = DecorateCreamData._nameTable + "0";
			imgParent.sprite = LoadSprite (GameSetting.listCream, nameA);
		}
	}
	/// <summary>
	/// Returns null if the name is not in the dictionary. It also returns null when the lookup
	/// throws, for example on a null dictionary, because the exception is caught and ignored.
	/// </summary>
	public Sprite LoadSprite(Dictionary<string,Sprite> listImage, string name){
		Sprite img = null;
		try{
			listImage.TryGetValue(name,out img);
		}catch (Exception){
		}
		return img;
	}
}
