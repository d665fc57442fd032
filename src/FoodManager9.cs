/*
 * Sets up the food scene's visuals from upgrade levels: sprites and Spine skeleton assets are
 * fetched by name from the GameSetting dictionaries, with names built from CreamData levels (for
 * example "cream" + 2 gives "cream2"). OnEnable fills the static images and shows the ingredient
 * buttons that GameSetting.FoodID1 and FoodID2 unlock. Start then loads the topping sprites, may
 * spawn a tutorial, initializes the bin, dish and pan animations, and unlocks cookie pans. Any
 * lookup with a missing key yields null rather than an error.
 */
using System;
using System.Linq;
using DG.Tweening;
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class FoodManager9 : MonoBehaviour
{
	private void Awake()
	{
		// Publishes this component for other scripts; if several are created, the last one to wake
		// is kept.
		FoodManager9.instance = this;
		this.beerAsset = this.LoadDataAssetGame("Drink");
		this.dish_waffle = this.LoadSprite("dish-waffle");
		this.dish_cookie = this.LoadSprite("dish-cookie");
	}

	private void OnEnable()
	{
		this.LoadImageOnScene();
	}

	private void Start()
	{
		if (!GameSetting.isDecorate)
		{
			this.LoadFoodItem();
			if (TutorialController.HasTutorial("CreamSprinkes"))
			{
				// The tutorial is moved under Canvas/Panel, and zero offsets make its rect match
				// its anchors.
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.tutorialGamePlay, Vector3.one, Quaternion.identity);
				gameObject.transform.parent = GameObject.Find("Canvas/Panel").transform;
				gameObject.name = "Tutorial";
				gameObject.transform.localScale = Vector3.one;
				gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
				gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
				gameObject.SetActive(true);
			}
		}
		// Runs whether or not decorate mode is on, so the topping sprites are always loaded.
		this.LoadFoodItem();
		this.LoadAllAnimation();
		if (GameSetting.ScreenIpad())
		{
			this.bin.gameObject.transform.localPosition = new Vector3(30f, -515f, 1f);
		}
		this.LoadLockCookie();
	}

	private void LoadImageOnScene()
	{
		this.LoadBtnWaffle();
		this.LoadBtnCreamWaffle();
		// Sauce is shown from level 1, and the cherry is added at level 2; other values have no
		// case, so these buttons keep their scene state.
		switch (GameSetting.FoodID1)
		{
		case 1:
			this.LoadBtnSauce();
			break;
		case 2:
			this.LoadBtnCherry();
			this.LoadBtnSauce();
			break;
		}
		// Unlocks build on each other: level 1 gives cookie and cookie cream, level 2 adds
		// chocolate and level 3 adds sprinkles.
		switch (GameSetting.FoodID2)
		{
		case 1:
			this.LoadBtnCookie();
			this.LoadBtnCreamCookie();
			break;
		case 2:
			this.LoadBtnCookie();
			this.LoadBtnCreamCookie();
			this.LoadBtnChocolate();
			break;
		case 3:
			this.LoadBtnCookie();
			this.LoadBtnCreamCookie();
			this.LoadBtnChocolate();
			this.LoadBtnSprinks();
			break;
		}
		this.LoadSodaMachine();
		this.trayCookie.sprite = this.LoadSprite("tray-cookie");
		this.trayItemCookie.sprite = this.LoadSprite("tray-item-cookie");
		this.bg.sprite = this.LoadSprite("bg-ice");
		this.table.sprite = this.LoadSprite("table-ice");
		this.top.sprite = this.LoadSprite("top");
		this.bot.sprite = this.LoadSprite("bot");
	}

	private void LoadFoodItem()
	{
		this.top_cookie = this.LoadSprite("cookie-food" + CreamData.CookieUp);
		// For example, WaffleUp 2 and CreamWaffleUp 1 give the key "waffle2-1".
		this.top_waffle = this.LoadSprite(string.Concat(new object[]
		{
			"waffle",
			CreamData.WaffleUp,
			"-",
			CreamData.CreamWaffleUp
		}));
		// Cherry level 3 on cream above level 1 uses a separate sprite: CreamWaffleUp 2 with
		// CherryUp 3 gives "top-cream4", while CherryUp 2 gives "top-cream2".
		if (CreamData.CreamWaffleUp > 1 && CreamData.CherryUp == 3)
		{
			this.top_cherry = this.LoadSprite("top-cream4");
		}
		else
		{
			this.top_cherry = this.LoadSprite("top-cream" + CreamData.CherryUp);
		}
		this.top_sauce = this.LoadSprite("top-sauce" + CreamData.CreamWaffleUp);
		this.top_chocolate = this.LoadSprite("top-chocolate" + CreamData.ChocolateUp);
		this.top_sprinkes = this.LoadSprite("top-sprinkes" + CreamData.SprinkesUp);
		this.beer = this.LoadSprite("beer" + CreamData.BeerUp);
	}

	private void LoadAllAnimation()
	{
		this.LoadSpineBin();
		this.LoadSpineDishWaffle();
		this.LoadSpinePanWaffle();
		// Cookie animations are only set up once any cookie ingredient is unlocked.
		if (GameSetting.FoodID2 > 0)
		{
			this.LoadSpinePanCookie();
			this.LoadSpineDishCookie();
		}
	}

	private void LoadSpineBin()
	{
		// Initialize(true) rebuilds the skeleton so the starting animation takes effect; freezing
		// then holds the bin still until OpenTrash.
		this.bin.skeletonDataAsset = this.LoadDataAssetGame("Bin");
		this.bin.startingAnimation = "animation";
		this.bin.Initialize(true);
		this.bin.freeze = true;
	}

	private void LoadSpineDishWaffle()
	{
		// Dish_Waffle needs at least Dish_Bugger_Num elements, or indexing throws.
		for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
		{
			this.Dish_Waffle[i].skeletonDataAsset = this.LoadDataAssetGame("WaffleFood");
			this.Dish_Waffle[i].Initialize(true);
		}
	}

	private void LoadLockCookie()
	{
		// With no cookie unlocks, every lock stays visible.
		if (GameSetting.FoodID2 == 0)
		{
			return;
		}
		// Hides the locks of the first Square_Pan_Num of three slots: for example, Square_Pan_Num
		// 2 hides locks 0 and 1 and keeps lock 2.
		for (int i = 0; i < 3; i++)
		{
			if (i < GameSetting.Square_Pan_Num)
			{
				this.Lock_Cookie[i].SetActive(false);
			}
		}
	}

	private void LoadSpineDishCookie()
	{
		for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
		{
			this.Dish_Cookie[i].skeletonDataAsset = this.LoadDataAssetGame("CookieFood");
			this.Dish_Cookie[i].Initialize(true);
		}
	}

	private void LoadSpinePanWaffle()
	{
		for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
		{
			this.Pan_Waffle[i].skeletonDataAsset = this.LoadDataAssetGame("WaffleCook");
			// Pans start on the non-looping "Open_1" clip.
			this.Pan_Waffle[i].startingAnimation = "Open_1";
			this.Pan_Waffle[i].startingLoop = false;
			this.Pan_Waffle[i].Initialize(true);
		}
	}

	private void LoadSpinePanCookie()
	{
		for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
		{
			this.Pan_Cookie[i].skeletonDataAsset = this.LoadDataAssetGame("CookiePan");
			this.Pan_Cookie[i].Initialize(true);
		}
	}

	private void LoadBtnWaffle()
	{
		this.btnWaffle.sprite = this.LoadSprite("waffle-bowl" + CreamData.WaffleUp);
		this.btnWaffle.gameObject.SetActive(true);
	}

	private void LoadBtnCreamWaffle()
	{
		this.btnCreamWaffle.sprite = this.LoadSprite("cream" + CreamData.CreamWaffleUp);
		this.btnCreamWaffle.gameObject.SetActive(true);
	}

	private void LoadBtnCherry()
	{
		this.btnCherry.sprite = this.LoadSprite("cherry" + CreamData.CherryUp);
		this.btnCherry.gameObject.SetActive(true);
	}

	private void LoadBtnSauce()
	{
		this.btnSauce.sprite = this.LoadSprite("sauce" + CreamData.SauceUp);
		this.btnSauce.gameObject.SetActive(true);
	}

	private void LoadBtnChocolate()
	{
		this.btnChocolate.sprite = this.LoadSprite("chocolate" + CreamData.ChocolateUp);
		this.btnChocolate.gameObject.SetActive(true);
	}

	private void LoadBtnSprinks()
	{
		this.btnSprinks.sprite = this.LoadSprite("sprinkes" + CreamData.SprinkesUp);
		this.btnSprinks.gameObject.SetActive(true);
	}

	private void LoadBtnCookie()
	{
		this.btnCookie.sprite = this.LoadSprite("btnCookie" + CreamData.CookieUp);
		this.btnCookie.gameObject.SetActive(true);
	}

	private void LoadBtnCreamCookie()
	{
		this.btnCreamCookie.sprite = this.LoadSprite("cream-cookie" + CreamData.CreamCookieUp);
		this.btnCreamCookie.gameObject.SetActive(true);
	}

	private void LoadSodaMachine()
	{
		// Only the machine at index BeerMachineUp - 1 is shown: BeerMachineUp 2 shows index 1 with
		// "beer-machine2". A level of 0 or above 3 hides all three.
		for (int i = 0; i < 3; i++)
		{
			if (i == CreamData.BeerMachineUp - 1)
			{
				this.ListBeerMachine[i].sprite = this.LoadSprite("beer-machine" + CreamData.BeerMachineUp);
				this.ListBeerMachine[i].gameObject.SetActive(true);
			}
			else
			{
				this.ListBeerMachine[i].gameObject.SetActive(false);
			}
		}
	}

	public void OpenTrash()
	{
		// Unfreezes and rebuilds the bin so "animation" plays once from its start.
		this.bin.freeze = false;
		this.bin.startingAnimation = "animation";
		this.bin.startingLoop = false;
		this.bin.Initialize(true);
	}

	private Sprite LoadSprite(string name)
	{
		Sprite result = null;
		try
		{
			// TryGetValue leaves result null on a missing key; any exception, such as from an
			// unset dictionary, is swallowed, and null is returned.
			GameSetting.listCream.TryGetValue(name, out result);
		}
		catch (Exception)
		{
		}
		return result;
	}

	public SkeletonDataAsset LoadDataAssetGame(string name)
	{
		SkeletonDataAsset result = null;
		try
		{
			// Same lookup as LoadSprite, but against the Spine asset dictionary.
			GameSetting.listSpineCream.TryGetValue(name, out result);
		}
		catch (Exception)
		{
		}
		return result;
	}

	private void OnDestroy()
	{
		// Replaces the animation arrays with empty ones, dropping this component's references to
		// the skeleton graphics.
		this.Dish_Waffle = new SkeletonGraphic[0];
		this.Dish_Cookie = new SkeletonGraphic[0];
		this.Pan_Waffle = new SkeletonGraphic[0];
		this.Pan_Cookie = new SkeletonGraphic[0];
	}

	public static FoodManager9 instance;

	[SerializeField]
	private Image btnWaffle;

	[SerializeField]
	private Image btnCreamWaffle;

	[SerializeField]
	private Image btnCherry;

	[SerializeField]
	private Image btnSauce;

	[SerializeField]
	private Image btnCookie;

	[SerializeField]
	private Image btnCreamCookie;

	[SerializeField]
	private Image btnChocolate;

	[SerializeField]
	private Image btnSprinks;

	[SerializeField]
	private Image trayCookie;

	[SerializeField]
	private Image trayItemCookie;

	[SerializeField]
	private Image bg;

	[SerializeField]
	private Image table;

	[SerializeField]
	private Image top;

	[SerializeField]
	private Image bot;

	/// <summary>
	/// LoadSodaMachine indexes three entries, so this needs at least three elements.
	/// </summary>
	[SerializeField]
	private Image[] ListBeerMachine;

	/// <summary>
	/// The top_ sprites and beer are filled by LoadFoodItem from the current upgrade levels.
	/// </summary>
	public Sprite top_waffle;

	public Sprite top_cherry;

	public Sprite top_sauce;

	public Sprite top_chocolate;

	public Sprite top_sprinkes;

	public Sprite top_cookie;

	public Sprite beer;

	public Sprite dish_waffle;

	public Sprite dish_cookie;

	public SkeletonDataAsset beerAsset;

	public SkeletonGraphic bin;

	public SkeletonGraphic[] Dish_Waffle;

	public SkeletonGraphic[] Dish_Cookie;

	public SkeletonGraphic[] Pan_Waffle;

	public SkeletonGraphic[] Pan_Cookie;

	public GameObject tutorialGamePlay;

	public GameObject[] List_Food_Order;

	public GameObject[] List_Food;

	/// <summary>
	/// LoadLockCookie touches at most three entries, limited by Square_Pan_Num.
	/// </summary>
	[SerializeField]
	private GameObject[] Lock_Cookie;
}
