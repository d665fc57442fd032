/*
 * Sets up a seafood restaurant scene from the shared GameSetting values. Sprites and Spine data
 * are fetched by name from GameSetting lookup tables, with upgrade levels appended to the names,
 * and assigned to buttons, dishes, pans and machines. Awake publishes the component through the
 * static instance and loads the soda sprite. OnEnable picks which ingredient buttons and machines
 * appear, and Start fills the food arrays and Spine assets, or only the soup machine when
 * decorating. Other scripts such as MoveOrder5 read the filled arrays and sprites through
 * instance, and SetStateSoup later plays the soup machine's animation.
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FoodManager5 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened copy is the one other scripts reach through this
    /// field.
    /// </summary>
    public static FoodManager5 instance;

    public Image btnLemon;
    public Image btnMachine;
    public Image btnSauceFish;
    public Image btnSauceLobster;
    public Image btnLettuce;
    public Image btnFish;
    public Image btnLobster;

    public Image bg;
    public Image table;

    /// <summary>
    /// Four entries each, filled in LoadFoodItem and indexed by MoveOrder5 from its order id.
    /// </summary>
    public Sprite[] ListFoodFish;
    public Sprite[] ListFoodLobster;

    /// <summary>
    /// Needs at least three entries, because OnEnable shows one of the first three according to the
    /// coke machine level.
    /// </summary>
    public Image[] ListSodaMachine;

    public SkeletonGraphic[] SpineDishFish;
    public SkeletonGraphic[] SpineDishLobster;

    public SkeletonGraphic[] SpineFishCook;
    public SkeletonGraphic[] SpineLobsterCook;

    public SkeletonDataAsset SpineMachinCoke;
    public SkeletonDataAsset SpineSoda;

    public Sprite soda1;
    public Sprite soup;
    public SkeletonGraphic SoupMachine;

    public Image top;
    public Image bot;

    public GameObject tutorialGamePlay1;

    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    private void Awake()
    {
        instance = this;
        // The upgrade level is appended to the key, so a Soda3Up of 2 looks up "soda2"; a missing
        // key leaves soda1 null.
        soda1 = LoadImage("soda" + GameSetting.Soda3Up);
    }

    private void OnEnable()
    {
        bg.sprite = LoadImage("bg-seafood");
        table.sprite = LoadImage("table-seafood");

        // The fish button is always shown. A FoodID1 of 1 adds the fish sauce, 2 adds sauce and
        // lemon, and any other value adds nothing.
        LoadImageFish();
        switch (GameSetting.FoodID1)
        {
            case 1:
                LoadImageSauceFish();
                break;
            case 2:
                LoadImageSauceFish();
                LoadImageLemon();
                break;
        }

        // A FoodID2 of 1 shows lobster only, 2 adds lettuce, and 3 adds lobster sauce and lettuce;
        // other values leave these buttons as set in the scene.
        if (GameSetting.FoodID2 == 1)
        {
            LoadImageLobster();
        }
        else if (GameSetting.FoodID2 == 2)
        {
            LoadImageLettuce();
            LoadImageLobster();
        }
        else if (GameSetting.FoodID2 == 3)
        {
            LoadImageSauceLobster();
            LoadImageLobster();
            LoadImageLettuce();
        }

        if (GameSetting.FoodID3 == 1)
        {
            // Shown only when FoodID3 is exactly 1; it activates the button's parent rather than
            // the image itself.
            btnMachine.sprite = LoadImage("machine0" + GameSetting.SoupMachineUp);
            btnMachine.transform.parent.gameObject.SetActive(true);
        }

        // Only index CokeMachineUp - 1 stays active, so a level of 2 enables entry 1 and hides
        // entries 0 and 2; a level outside 1 to 3 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == GameSetting.CokeMachineUp - 1)
            {
                ListSodaMachine[i].gameObject.SetActive(true);
            }
            else
            {
                ListSodaMachine[i].gameObject.SetActive(false);
            }
        }

        SpineMachinCoke = LoadDataAssetGame("Machine_Coke");
        SpineSoda = LoadDataAssetGame("Glass");
    }

    private void LoadImageLobster()
    {
        btnLobster.sprite = LoadImage("lobster" + GameSetting.ShrimpUp);
        btnLobster.gameObject.SetActive(true);
    }

    private void LoadImageLettuce()
    {
        btnLettuce.sprite = LoadImage("salad" + GameSetting.Lettuce2Up);
        btnLettuce.transform.parent.gameObject.SetActive(true);
    }

    private void LoadImageSauceLobster()
    {
        btnSauceLobster.sprite = LoadImage("sauce-lobster" + GameSetting.SaladsUp);
        btnSauceLobster.gameObject.SetActive(true);
    }

    private void LoadImageSauceFish()
    {
        btnSauceFish.sprite = LoadImage("sauce-fish" + GameSetting.MazineUp);
        btnSauceFish.gameObject.SetActive(true);
    }

    private void LoadImageLemon()
    {
        btnLemon.sprite = LoadImage("lemon" + GameSetting.LemondUp);
        btnLemon.gameObject.SetActive(true);
    }

    private void LoadImageFish()
    {
        btnFish.sprite = LoadImage("fish" + GameSetting.FishUp);
        btnFish.gameObject.SetActive(true);
    }

    void Start()
    {
        // Outside decoration mode the full kitchen is loaded, while in decoration mode only the
        // soup machine is set up.
        if (!GameSetting.isDecorate)
        {
            if (TutorialRestaurant1.HasTutorial("TutorialLettuce"))
            {
                // Parented under Canvas/Panel, then its scale is reset and both offsets are zeroed
                // so its edges sit on its anchors inside the panel.
                GameObject goBuy = Instantiate(tutorialGamePlay1, Vector3.one, Quaternion.identity);
                goBuy.transform.parent = GameObject.Find("Canvas/Panel").transform;
                goBuy.name = "TutorialRes1";
                goBuy.transform.localScale = Vector3.one;
                goBuy.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                goBuy.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                goBuy.SetActive(true);
            }
            LoadFoodItem();
        }
        else
        {
            LoadFoodSoup();
        }

        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// Returns null when the name has no entry, and swallows any exception from the lookup, so
    /// callers get null instead of an error.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        string pachName = name;
        Sprite loadSprite = null;
        try
        {
            GameSetting.listSeafood.TryGetValue(pachName, out loadSprite);
        }
        catch (Exception)
        {
        }

        return loadSprite;
    }

    /// <summary>
    /// Same lookup as LoadImage against the Spine asset table, with the same null result on a
    /// missing name or an exception.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        string pachName = name;
        SkeletonDataAsset loadSprite = null;
        try
        {
            GameSetting.listSpineSeafood.TryGetValue(pachName, out loadSprite);
        }
        catch (Exception)
        {
        }

        return loadSprite;
    }

    void LoadFoodItem()
    {
        // Each key is built from the food, the slot, "-up" and the level, so with FishUp 3 slot 0
        // becomes "fish1-up3"; both arrays need at least four entries.
        for (int i = 0; i < 4; i++)
        {
            ListFoodFish[i] = LoadImage("fish" + (i + 1) + "-up" + GameSetting.FishUp);
            ListFoodLobster[i] = LoadImage("lobster" + (i + 1) + "-up" + GameSetting.ShrimpUp);
        }

        // Each loop runs to a count from GameSetting, so the matching array must be at least that
        // long; a count of zero leaves it untouched.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            SpineDishFish[i].skeletonDataAsset = LoadDataAssetGame("FishTable");
        }

        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
        {
            SpineDishLobster[i].skeletonDataAsset = LoadDataAssetGame("LobsterTable");
        }

        for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
        {
            SpineFishCook[i].skeletonDataAsset = LoadDataAssetGame("Grill");
        }

        for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
        {
            SpineLobsterCook[i].skeletonDataAsset = LoadDataAssetGame("Omar");
        }

        LoadFoodSoup();
    }

    void LoadFoodSoup()
    {
        // Any positive FoodID3 sets up the soup; zero or less leaves soup and the machine
        // unchanged.
        if (GameSetting.FoodID3 > 0)
        {
            soup = LoadImage("soup" + GameSetting.SoupUp2);
            SoupMachine.skeletonDataAsset = LoadDataAssetGame("Soup_Machine");
            string aniName = string.Empty;
            // Level 3 maps to "animation", 2 to "animation2" and 1 to "animation3"; any other
            // level leaves the name empty.
            if (GameSetting.SoupMachineUp == 3)
            {
                aniName = "animation";
            }
            else if (GameSetting.SoupMachineUp == 2)
            {
                aniName = "animation2";
            }
            else if (GameSetting.SoupMachineUp == 1)
            {
                aniName = "animation3";
            }
            SoupMachine.startingAnimation = aniName;
            // Initialize(true) rebuilds the skeleton so the new data asset and starting animation
            // take effect, and freeze then stops it advancing until SetStateSoup clears it.
            SoupMachine.Initialize(true);
            SoupMachine.freeze = true;
        }
    }

    /// <summary>
    /// Plays the soup machine's animation once at a speed set by TimeSoup2, using the same
    /// level-to-name mapping as LoadFoodSoup.
    /// </summary>
    public void SetStateSoup()
    {
        string aniName = string.Empty;
        if (GameSetting.SoupMachineUp == 3)
        {
            aniName = "animation";
        }
        else if (GameSetting.SoupMachineUp == 2)
        {
            aniName = "animation2";
        }
        else if (GameSetting.SoupMachineUp == 1)
        {
            aniName = "animation3";
        }
        SoupMachine.freeze = false;
        SoupMachine.startingAnimation = aniName;
        SoupMachine.startingLoop = false;
        SoupMachine.Initialize(true);
        // The speed works out to 2.667 divided by TimeSoup2. A TimeSoup2 of 5.334 gives 0.5, or
        // half speed, and 2.667 gives normal speed, so larger values play slower.
        SoupMachine.timeScale = 1f / (GameSetting.TimeSoup2 / 2.667f);
    }

    private void OnDestroy()
    {
        // Replaces the arrays with empty ones so the destroyed component no longer holds the
        // sprites and Spine components.
        ListFoodFish = new Sprite[0];
        ListFoodLobster = new Sprite[0];
        SpineFishCook = new SkeletonGraphic[0];
        SpineLobsterCook = new SkeletonGraphic[0];
        SpineDishFish = new SkeletonGraphic[0];
        SpineDishLobster = new SkeletonGraphic[0];
    }
}
