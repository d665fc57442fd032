/*
 * Sets up the cake shop scene from two preloaded name-keyed tables in GameSetting, building many
 * keys from an upgrade level in CakeShopData. Awake publishes the instance through intance and
 * loads the cream skeleton and some sprites. OnEnable dresses the background and shows the
 * ingredient buttons that FoodID1 and FoodID2 unlock. Start, unless decorating, builds the food
 * skeletons and may add a tutorial. Other scripts read the public sprite fields, so each holds a
 * value only after its load step has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class FoodManager8 : MonoBehaviour {

    /// <summary>
    /// Static handle other scripts, such as MoveOrder8, use to read the loaded sprites; it points
    /// at the most recently awakened instance.
    /// </summary>
    public static FoodManager8 intance;
    public Sprite cream1, cream0, canolli,
        canolliCook, canolliDone, canolliBurn;
    public Sprite mainCake, chocolateFlake, chocolateIcing,
        pinkIcing, whiteIcing, strawberryTopping, blueburryTopping,
        cakeMain, cakeCook, cakeDone, cakeBurn, panCake;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnStrawberry;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnChocolate;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnChocolateIcing;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnBlueburry;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnPink;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnWhite;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnCanolli;
    [Header("Image On Screen")]
    [SerializeField]
    Image btnVanilla;
    /// <summary>
    /// One image per cream machine level; LoadCreamMachine indexes 0 to 2, so at least three
    /// entries are needed.
    /// </summary>
    [SerializeField]
    Image[] creamMachine;
    [SerializeField]
    Image bg, table;
    //Dish
    public CakeDish[] cakeDish;

    //Spine
    public SkeletonGraphic[] cakeSpine;
    public SkeletonGraphic[] canolliSpine;
    public SkeletonGraphic[] cakeCookSpine;
    public SkeletonGraphic canolliCookSpine;
    public SkeletonDataAsset creamSpine;
    public Image top, bot;
    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order, List_Food;

    /// <summary>
    /// Runs before OnEnable and Start, so intance and cream1 exist before other objects start; with
    /// CreamUp at 2 the key is "cream2".
    /// </summary>
    void Awake() {
        intance = this;
        creamSpine = LoadDataAssetGame("IceCream");
        cream1 = LoadImage("cream" + CakeShopData.CreamUp);
        panCake = LoadImage("pan-cake");
    }

    void OnEnable() {
        table.sprite = LoadImage("table-cake");
        bg.sprite = LoadImage("bg-cake");
        LoadImageOnScene();
    }

    void Start() {
        // Decorate mode skips the food skeletons and the tutorial, but the top and bottom sprites
        // load in both modes.
        if(!GameSetting.isDecorate) {
            LoadFoodItem();
            if(TutorialController.HasTutorial("CakeShopBlueBurry")) {
                GameObject tutorial = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                // Assigning transform.parent keeps world scale, so local scale is reset to one
                // afterwards; zero offsets put the RectTransform edges on its anchors.
                tutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
                tutorial.name = "Tutorial";
                tutorial.transform.localScale = Vector3.one;
                tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                tutorial.SetActive(true);
            }
        }
        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// The result starts null and any exception from the lookup is swallowed, so callers get null
    /// instead of an error and must cope with a missing sprite.
    /// </summary>
    public Sprite LoadImage(string name) {
        Sprite image = null;
        try {
            GameSetting.listCake.TryGetValue(name,out image);
        }
        catch(Exception) {

        }
        return image;
    }

    void LoadImageOnScene() {
        // Vanilla is always shown; its key carries the level, e.g. VanillaUp 1 gives "vanilla1".
        btnVanilla.sprite = LoadImage("vanilla" + CakeShopData.VanillaUp);
        btnVanilla.gameObject.SetActive(true);
        // Unlocks are cumulative: 0 gives chocolate icing only, each higher case adds one topping,
        // and 5 shows all six. Any other value loads none, and buttons not loaded here keep their
        // current active state.
        switch(GameSetting.FoodID1) {
            case 0:
                LoadChocolateIcing();
                break;
            case 1:
                LoadStrawberry();
                LoadChocolateIcing();
                break;
            case 2:
                LoadStrawberry();
                LoadChocolateIcing();
                LoadPinkIcing();
                break;
            case 3:
                LoadStrawberry();
                LoadChocolateIcing();
                LoadPinkIcing();
                LoadChocolateFlake();
                break;
            case 4:
                LoadStrawberry();
                LoadChocolateIcing();
                LoadPinkIcing();
                LoadChocolateFlake();
                LoadWhiteIcing();
                break;
            case 5:
                LoadStrawberry();
                LoadChocolateIcing();
                LoadPinkIcing();
                LoadChocolateFlake();
                LoadWhiteIcing();
                LoadBlueburry();
                break;
        }
        if(GameSetting.FoodID2 == 1) {
            btnCanolli.sprite = LoadImage("btnCanolli" + CakeShopData.CanolliUp);
            btnCanolli.gameObject.SetActive(true);
        }
        LoadCreamMachine();
    }

    /// <summary>
    /// Each Load helper sets a level-keyed button sprite, loads the topping sprite other scripts
    /// read, then shows the button.
    /// </summary>
    void LoadStrawberry() {
        btnStrawberry.sprite = LoadImage("btnStrawberry" + CakeShopData.StrawBerryUp);
        strawberryTopping = LoadImage("strawberry-topping");
        btnStrawberry.gameObject.SetActive(true);
    }

    void LoadChocolateFlake() {
        btnChocolate.sprite = LoadImage("btnChocolate" + CakeShopData.ChocolateFlakeUp);
        chocolateFlake = LoadImage("chocolate-topping");
        btnChocolate.gameObject.SetActive(true);
    }

    void LoadBlueburry() {
        btnBlueburry.sprite = LoadImage("btnBlueberry" + CakeShopData.BlueBurryUp);
        blueburryTopping = LoadImage("blue-topping");
        btnBlueburry.gameObject.SetActive(true);
    }

    void LoadPinkIcing() {
        btnPink.sprite = LoadImage("pink" + CakeShopData.PinkUp);
        pinkIcing = LoadImage("pink-topping");
        btnPink.gameObject.SetActive(true);
    }

    void LoadChocolateIcing() {
        btnChocolateIcing.sprite = LoadImage("socola" + CakeShopData.ChocolateIcingUp);
        chocolateIcing = LoadImage("socola-topping");
        btnChocolateIcing.gameObject.SetActive(true);
    }

    /// <summary>
    /// With CreamMachineUp 2, index 1 gets "cream-machine2" and indices 0 and 2 are hidden; a level
    /// of 0 or above 3 hides all three.
    /// </summary>
    void LoadCreamMachine() {
        for(int i=0;i<3;i++) {
            if(i == CakeShopData.CreamMachineUp - 1) {
                creamMachine[i].gameObject.SetActive(true);
                creamMachine[i].sprite = LoadImage("cream-machine" + CakeShopData.CreamMachineUp);
            }
            else {
                creamMachine[i].gameObject.SetActive(false);
            }
        }
    }
    void LoadWhiteIcing() {
        btnWhite.sprite = LoadImage("white" + CakeShopData.WhiteUp);
        whiteIcing = LoadImage("white-topping");
        btnWhite.gameObject.SetActive(true);
    }

    /// <summary>
    /// The loops run to the dish and pan counts in GameSetting, so each skeleton array must be at
    /// least that long; Initialize(true) rebuilds a skeleton after its data asset is swapped.
    /// </summary>
    void LoadFoodItem() {
        cakeMain = LoadImage("cake-main");
        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++) {
            cakeSpine[i].skeletonDataAsset = LoadDataAssetGame("Cake");
            cakeSpine[i].Initialize(true);
        }
        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++) {
            canolliSpine[i].skeletonDataAsset = LoadDataAssetGame("CanolliTable");
            canolliSpine[i].Initialize(true);
        }
        // Canolli sprites and both cooking skeletons load only when the canolli line is on.
        if(GameSetting.FoodID2 == 1) {
            canolli = LoadImage("canolli" + CakeShopData.CanolliUp);
            for(int i=0;i<GameSetting.Round_Pan_Num;i++) {
                cakeCookSpine[i].skeletonDataAsset = LoadDataAssetGame("CakeCook");
                cakeCookSpine[i].Initialize(true);
            }
            canolliCookSpine.skeletonDataAsset = LoadDataAssetGame("CanolliCook");
            canolliCookSpine.Initialize(true);
        }
    }

    /// <summary>
    /// Same lookup as LoadImage, over GameSetting.listSpineCake; a throwing lookup yields null.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name) {
        SkeletonDataAsset skeleIon = null;
        try {
            GameSetting.listSpineCake.TryGetValue(name,out skeleIon);
        }
        catch(Exception) {
        }
        return skeleIon;
    }
    /// <summary>
    /// Swaps in empty arrays so this component no longer refers to the scene's skeletons.
    /// </summary>
    void OnDestroy() {
        canolliSpine = new SkeletonGraphic[0];
        cakeSpine = new SkeletonGraphic[0];
        cakeCookSpine = new SkeletonGraphic[0];
    }
}
