/*
 * Builds the food-station screen from shared asset dictionaries and saved upgrade levels. Awake
 * publishes the singleton and loads the background, burrito buttons and soda sprite. OnEnable then
 * reads the GameSetting food IDs and pan counts to show the unlocked ingredient buttons, hide pan
 * locks and bind Spine data. Start loads the taco sprites and may spawn the tutorial. Every lookup
 * goes through LoadImage or LoadDataAssetGame, so a missing key gives a null asset instead of an
 * error, and other scripts such as MoveOrder2 read the loaded sprites through instance.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Spine.Unity;



    public class FoodManage1 : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the component that ran Awake most recently is the one other scripts read.
    /// </summary>
    public static FoodManage1 instance;

    [SerializeField] private Image btnBurrito;
    [SerializeField] private Image btnTaco;

    [SerializeField] private GameObject[] ListSodaMachine;

    public Sprite[] tacoFood;
    /// <summary>
    /// imgSoda1, disk, burrito1, burrito2 and imgGuacamol are assigned at runtime by this class;
    /// the rest keep whatever the inspector set.
    /// </summary>
    public Sprite imgSoda1, imgSoda0, burrito1, burrito2, burrito0, imgGuacamol, pan, disk, meatTacoDone, meatTacoBurn, meatTacoCook, meatBurritoDone, meatBurritoBurn, meatBurritoCook;
    [SerializeField] private GameObject[] LockPanBurrito, LockPanTaco;

    public SkeletonGraphic[] ListDishBurrito, ListDishTaco, ListMeatBurrito, ListMeatTaco;
    public SkeletonGraphic Trash;

    public Image bg, table, trayTopping, trayGuacamol;
    public Image btnCheese, btnTomato, btnMeatTaco, btnMeatBurrito, btnSalad, btnRice, btnGuacamol;
    public SkeletonDataAsset drinkMachine;
    public SkeletonDataAsset sodaCup;
    public Image top, bot;
    
    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order, List_Food;
    
    
    
    // Use this for initialization
    void Awake() {
        instance = this;
        LoadAllImageOnScene();
        // The key carries the upgrade level, e.g. SodaUp 2 looks up "soda2".
        imgSoda1 = LoadImage("soda"+MexicanData.SodaUp);
        disk = LoadImage("dish-food");
    }


    private void OnEnable()
    {
        // Each switch shows only the buttons its food ID unlocks; case 0, FoodID1 case 1 and any
        // unmatched ID leave the scene as Awake and the inspector left it.
        switch (GameSetting.FoodID1)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                burrito2 = LoadImage("burrito2");
                btnRice.sprite = LoadImage("rice" + MexicanData.RiceUp);
                btnRice.gameObject.SetActive(true);
                break;
        }
        // Cases are cumulative: each higher ID repeats the previous case and adds one topping, so
        // ID 3 shows taco, taco meat, salad and tomato.
        switch (GameSetting.FoodID2)
        {
            case 0:
                break;
            case 1:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);

                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                break;
            case 2:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);

                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                break;
            case 3:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);
                btnTomato.sprite = LoadImage("tomato" + MexicanData.TomatoUp);

                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                btnTomato.gameObject.SetActive(true);
                break;
            case 4:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);
                btnTomato.sprite = LoadImage("tomato" + MexicanData.TomatoUp);
                btnCheese.sprite = LoadImage("btnCheese" + MexicanData.CheeseUp);

                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                btnTomato.gameObject.SetActive(true);
                btnCheese.gameObject.SetActive(true);
                break;
        }
        switch (GameSetting.FoodID3)
        {
            case 0:
                break;
            case 1:
                btnGuacamol.sprite = LoadImage("btnGuacamole" + MexicanData.GuacamolMachineUp);
                // The parent is activated, so the button's whole container appears, not only the
                // image.
                btnGuacamol.transform.parent.gameObject.SetActive(true);
                imgGuacamol = LoadImage("guacamol" + MexicanData.GuacamolUp);
                break;
        }
        // Hides Round_Pan_Num - 1 burrito locks: with 3 round pans, locks 0 and 1 are hidden and
        // later locks stay.
        for (int i = 0; i < GameSetting.Round_Pan_Num - 1; i++)
        {
            LockPanBurrito[i].SetActive(false);
        }
        // Taco pan locks are hidden only when tacos are on the menu; then all Square_Pan_Num of
        // them go.
        if (GameSetting.FoodID2 > 0)
        {
            for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
            {
                LockPanTaco[i].SetActive(false);
            }
        }

        trayTopping.sprite = LoadImage("tray-topping");
        trayGuacamol.sprite = LoadImage("tray-topping2");

        // Runs last so the Spine slots match the same GameSetting counts used above.
        LoadSpineOnScene();
    }

    // Use this for initialization
    void Start() {
        // Runs after this object's Awake and OnEnable, so tacoFood holds the loaded taco sprites
        // only from here on.
        LoadFoodImage();

        if (!GameSetting.isDecorate)
        {
            if (TutorialController.HasTutorial("TutorialCheeseMexcian"))
            {
                GameObject obj = (GameObject)Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                // Assigning transform.parent keeps the world transform, so scale is reset to one
                // and the offsets zeroed to put the edges on its anchors inside Canvas/Panel.
                obj.transform.parent = GameObject.Find("Canvas/Panel").transform;
                obj.name = "TutorialRes2";
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                obj.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                obj.SetActive(true);
            }
        }

        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    public Sprite LoadImage(string name)
    {
        Sprite content = null;
            try
            {
                // A missing key leaves content null, and any exception from the lookup is
                // swallowed, so callers must tolerate a null sprite.
                GameSetting.listMexican.TryGetValue(name, out content);
            }
            catch (Exception)
            {

            }
        return content;
    }

    /// <summary>
    /// Same null-on-failure lookup as LoadImage, against the Spine asset dictionary.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        SkeletonDataAsset content = null;
        try
        {
            GameSetting.listSpineMexican.TryGetValue(name, out content);
        }
        catch (Exception)
        {

        }
        return content;
    }

    public void LoadAllImageOnScene()
    {
        btnBurrito.sprite = LoadImage("btnBurrito" + MexicanData.BurritoUp);
        btnMeatBurrito.sprite = LoadImage("meat-burrito" + MexicanData.MeatBurritoUp);
        btnBurrito.gameObject.SetActive(true);
        btnMeatBurrito.gameObject.SetActive(true);


        bg.sprite = LoadImage("bg-res2");
        table.sprite = LoadImage("bg-table");
        // Only the machine at index SodaMachineUp - 1 stays active: level 2 shows index 1. A level
        // outside 1 to 3 hides all three; the array needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (i == MexicanData.SodaMachineUp - 1)
            {
                ListSodaMachine[i].SetActive(true);
            }
            else
            {
                ListSodaMachine[i].SetActive(false);
            }
        }
    }

    public void LoadFoodImage()
    {
        // tacoFood needs at least nine slots; indices 0 to 8 get "taco0" to "taco8".
        for (int i = 0; i < 9; i++)
        {
            tacoFood[i] = LoadImage("taco" + i);
        }
        burrito1 = LoadImage("burrito1");
    }

    void LoadSpineOnScene()
    {
        // Each slot gets its asset, then Initialize(true) rebuilds the skeleton from it; each
        // GameSetting count must not exceed its array's length.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            ListDishBurrito[i].skeletonDataAsset = LoadDataAssetGame("kass");
            ListDishBurrito[i].Initialize(true);
        }

        for (int j = 0; j < GameSetting.Dish_Hotdog_Num; j++)
        {
            ListDishTaco[j].skeletonDataAsset = LoadDataAssetGame("Tako");
            ListDishTaco[j].Initialize(true);
        }

        for (int k = 0; k < GameSetting.Round_Pan_Num; k++)
        {
            ListMeatBurrito[k].skeletonDataAsset = LoadDataAssetGame("MeatBurrito");
            ListMeatBurrito[k].Initialize(true);
        }

        for (int l = 0; l < GameSetting.Square_Pan_Num; l++)
        {
            ListMeatTaco[l].skeletonDataAsset = LoadDataAssetGame("MeatTaco");
            ListMeatTaco[l].Initialize(true);
        }

        // Stored for other code to read; not bound to any graphic here.
        drinkMachine = LoadDataAssetGame("drink");
        sodaCup = LoadDataAssetGame("sodaCup");
    }

    /// <summary>
    /// No bounds check: idTaco must be 0 to 8, and the result is only the loaded sprite after
    /// LoadFoodImage has run.
    /// </summary>
    public Sprite CheckIdTaco(int idTaco)
    {
        return tacoFood[idTaco];
    }

    void OnDestroy()
    {
        // Empty arrays drop this component's references to the scene graphics and sprites.
        ListDishBurrito = new SkeletonGraphic[0];
        ListDishTaco = new SkeletonGraphic[0];
        ListMeatBurrito = new SkeletonGraphic[0];
        ListMeatTaco = new SkeletonGraphic[0];
        tacoFood = new Sprite[0];
    }
}
