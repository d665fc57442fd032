/*
 * Skins the donut play screen from the upgrade levels in DonutData and the unlock flags in
 * GameSetting. Each level becomes part of an asset key, and the sprite or Spine data for that key
 * is read from GameSetting's dictionaries through LoadImage and LoadDataAssetGame. Awake publishes
 * the static instance and the coffee sprite. OnEnable shows and skins the unlocked topping
 * buttons, the chocolate pan, the hole machine and one coffee machine. Start dresses the scene,
 * may spawn the hole tutorial, and fills the food sprite arrays and Spine slots that other
 * components read through instance, as MoveOrder3 does.
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManage2 : MonoBehaviour
{
	public static FoodManage2 instance;

	public Sprite coffe1;

	public Sprite donutHole;

	public Sprite holeMachine0;

	public Sprite[] ListChocolate;

	public Sprite[] ListVanilla;

	[SerializeField]
	private Image[] ListCoffeMachine;

	public Image btnHoleMachine;

	public Image[] ListDonut;

	[SerializeField]
	private Image btnVanilla;

	[SerializeField]
	private Image btnChocolate;

	[SerializeField]
	private Image btnChocolateIcing;

	[SerializeField]
	private Image btnSugar;

	[SerializeField]
	private Image btnJelly;

	[SerializeField]
	private Image btnSwirl;

	[SerializeField]
	private Image table;

	[SerializeField]
	private Image trayDonut;

	[SerializeField]
	private Image bg;

	[SerializeField]
	private Image panVanilla;

	[SerializeField]
	private Image panChocolate;

	public SkeletonDataAsset coffe;

	public SkeletonGraphic[] SpineVanillaCook;

	public SkeletonGraphic[] SpineSocolaCook;

	public SkeletonGraphic[] SpineDishDonut;

	public SkeletonGraphic SpineHoles;

	public Image top;

	public Image bot;

	public GameObject tutorialGamePlay;

	public GameObject[] List_Food_Order;

	public GameObject[] List_Food;

	private void Awake()
	{
		// Any later instance replaces this one, so other components always see the most recently
		// woken screen.
		instance = this;
		coffe1 = LoadImage("coffe" + DonutData.CoffeUp);
		coffe = LoadDataAssetGame("Coffe");
	}

	private void OnEnable()
	{
		btnVanilla.sprite = LoadImage("vanilla-donut" + DonutData.VanillaUp);
		// Unlocks are cumulative: 1 shows chocolate icing, 2 adds sugar, 3 adds jelly and 4 adds
		// swirl. Any other value leaves all four buttons as they are in the scene.
		switch (GameSetting.FoodID1)
		{
		case 1:
			LoadChocolateIcing();
			break;
		case 2:
			LoadChocolateIcing();
			LoadSugar();
			break;
		case 3:
			LoadChocolateIcing();
			LoadSugar();
			LoadJelly();
			break;
		case 4:
			LoadChocolateIcing();
			LoadSugar();
			LoadJelly();
			LoadSwirl();
			break;
		}
		if (GameSetting.FoodID2 >= 1)
		{
			btnChocolate.transform.parent.gameObject.SetActive(true);
			btnChocolate.sprite = LoadImage("chocolate-donut" + DonutData.ChocolateUp);
			panChocolate.gameObject.SetActive(true);
			panChocolate.sprite = LoadImage("pan-donut" + DonutData.GetValues("PanDonut"));
		}
		if (GameSetting.FoodID3 == 1)
		{
			holeMachine0 = LoadImage("machine0");
			btnHoleMachine.transform.parent.gameObject.SetActive(true);
			btnHoleMachine.sprite = holeMachine0;
			donutHole = LoadImage("donut-hole" + DonutData.HoleUp);
		}
		// Only the slot for the current level is shown. For example, CoffeMachineUp 2 turns on
		// slot 1 with "coffe-machine2" and hides slots 0 and 2; a level outside 1 to 3 hides all
		// three.
		for (int i = 0; i < 3; i++)
		{
			if (i == DonutData.CoffeMachineUp - 1)
			{
				ListCoffeMachine[i].gameObject.SetActive(true);
				ListCoffeMachine[i].sprite = LoadImage("coffe-machine" + DonutData.CoffeMachineUp);
			}
			else
			{
				ListCoffeMachine[i].gameObject.SetActive(false);
			}
		}
		trayDonut.sprite = LoadImage("tray-donut");
	}

	private void Start()
	{
		table.sprite = LoadImage("table-donut");
		bg.sprite = LoadImage("bg-donut");
		panVanilla.sprite = LoadImage("pan-donut" + DonutData.GetValues("PanDonut"));
		// The tutorial is only spawned outside decorate mode and only when TutorialController
		// reports the "TutorialDonutHole" tutorial.
		if (!GameSetting.isDecorate && TutorialController.HasTutorial("TutorialDonutHole"))
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
			// Assigning transform.parent keeps world values, so the scale is then reset to one,
			// and the zero offsets stretch the instance to fill the panel.
			gameObject.transform.parent = GameObject.Find("Canvas/Panel").transform;
			gameObject.name = "TutorialRes3";
			gameObject.transform.localScale = Vector3.one;
			gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
			gameObject.SetActive(true);
		}
		LoadFoodItem();
		top.sprite = LoadImage("a1");
		bot.sprite = LoadImage("a2");
	}

	/// <summary>
	/// Returns null when the key is missing. Any exception, such as a null dictionary, is swallowed
	/// and also yields null, so callers may assign a null sprite.
	/// </summary>
	public Sprite LoadImage(string name)
	{
		Sprite value = null;
		try
		{
			GameSetting.listDonut.TryGetValue(name, out value);
		}
		catch (Exception)
		{
		}
		return value;
	}

	private void LoadSugar()
	{
		btnSugar.transform.parent.gameObject.SetActive(true);
		btnSugar.sprite = LoadImage("sugar" + DonutData.SugarUp);
	}

	private void LoadChocolateIcing()
	{
		btnChocolateIcing.transform.parent.gameObject.SetActive(true);
		btnChocolateIcing.sprite = LoadImage("chocolate-icing" + DonutData.ChocolateIcingUp);
	}

	private void LoadJelly()
	{
		btnJelly.transform.parent.gameObject.SetActive(true);
		btnJelly.sprite = LoadImage("jelly" + DonutData.JellyUp);
	}

	private void LoadSwirl()
	{
		btnSwirl.transform.parent.gameObject.SetActive(true);
		btnSwirl.sprite = LoadImage("swirl" + DonutData.SwirlUp);
	}

	private void LoadFoodItem()
	{
		LoadChocolateFood();
		LoadVanillaFood();
		// Only the first Round_Pan_Num pans and the first Dish_Bugger_Num dishes get Spine data;
		// the slots beyond those counts keep what the scene gave them.
		for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
		{
			SpineVanillaCook[i].skeletonDataAsset = LoadDataAssetGame("Donut_Cook");
			SpineSocolaCook[i].skeletonDataAsset = LoadDataAssetGame("Donut_Cook");
		}
		for (int j = 0; j < GameSetting.Dish_Bugger_Num; j++)
		{
			SpineDishDonut[j].skeletonDataAsset = LoadDataAssetGame("Donuts");
		}
		SpineHoles.skeletonDataAsset = LoadDataAssetGame("Holes");
		// Holes is the only skeleton rebuilt here with Initialize(true), so its new data takes
		// effect at once.
		SpineHoles.Initialize(true);
	}

	private void LoadVanillaFood()
	{
		// Only slots 0, 3 and 4 are filled. With VanillaUp 2 and JellyUp 1 the keys are "v2",
		// "v2-s2" and "v2-s2-j1".
		ListVanilla[0] = LoadImage("v" + DonutData.VanillaUp);
		ListVanilla[3] = LoadImage(string.Concat("v" + DonutData.VanillaUp, "-s", DonutData.VanillaUp));
		ListVanilla[4] = LoadImage(string.Concat("v" + DonutData.VanillaUp, "-s", DonutData.VanillaUp, "-j", DonutData.JellyUp));
	}

	private void LoadChocolateFood()
	{
		int icingLevel;
		// Icing artwork only has levels 1 and 3, so level 2 falls back to 1. With ChocolateUp 2
		// and ChocolateIcingUp 2 the keys are "s2", "s2-c1" and "s2-c1-t".
		if (DonutData.ChocolateIcingUp == 3)
		{
			icingLevel = 3;
		}
		else
		{
			icingLevel = 1;
		}
		ListChocolate[0] = LoadImage("s" + DonutData.ChocolateUp);
		ListChocolate[1] = LoadImage("s" + DonutData.ChocolateUp + "-c" + icingLevel);
		ListChocolate[2] = LoadImage("s" + DonutData.ChocolateUp + "-c" + icingLevel + "-t");
	}

	public SkeletonDataAsset LoadDataAssetGame(string name)
	{
		SkeletonDataAsset value = null;
		try
		{
			GameSetting.listSpineDonut.TryGetValue(name, out value);
		}
		catch (Exception)
		{
		}
		return value;
	}

	private void OnDestroy()
	{
		// Drops the sprite and Spine references by swapping in empty arrays; any later index into
		// them throws.
		ListChocolate = new Sprite[0];
		ListVanilla = new Sprite[0];
		SpineVanillaCook = new SkeletonGraphic[0];
		SpineSocolaCook = new SkeletonGraphic[0];
	}
}
