/*
 * Supplies the sprites and on-screen setup for a food-making screen, pulling every image by key
 * from the shared GameSetting.listSubway dictionary. Awake stores the instance in a static field
 * and fills sprite fields that ImageSW and MoveOrder7 read later. OnEnable, which Unity runs after
 * Awake and before Start, dresses the background, oven and ingredient buttons from GameSetting
 * values. Start applies the soup machine skin, hides locks for unlocked dishes and pans, and may
 * spawn a tutorial. Many keys append an upgrade level number to a base name, so a key with no
 * entry yields a null sprite rather than an error.
 */
using Spine;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager7 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components reach the loaded sprites through this static reference, so
    /// they must read it only after this Awake has run.
    /// </summary>
    public static FoodManager7 intance;
    public Sprite meat;
    public Sprite salad;
    public Sprite tomato;
    public Sprite cheese;

    public Sprite bunFire;
    public Sprite bun;
    public Sprite bunDone;

    public Sprite soda0;
    public Sprite soda1;

    public Sprite topSW;
    public Sprite soup;
    public Sprite subway;

    public Sprite donutDone;
    public Sprite donutFire;
    public Sprite donut;

    public Sprite sodaMachine;

    public Sprite diskDonut;
    public Sprite dishSubway;

    public Image btnSalad;
    public Image btnTomato;
    public Image btnCheese;
    public Image btnMeat;
    public Image btnSoup;
    public Image btnDonut;

    public Image bg;
    public Image table;
    public Image btnBun;
    public Image btnOven;
    public Image barOven;
    public Image btnPanDonut;
    public static WWW www1;
    public static AssetBundle bundle1;
    public Image barOven2;
    public GameObject btnSoupMachine;


    [SerializeField]
    GameObject lock1, lock2, lock3, lock4;
    public SkeletonGraphic soupSpine;
    public SkeletonGraphic timeBreadSpine;

    [SerializeField]
    GameObject Trash;

    public Image top;
    public Image bot;

    public GameObject tutorialGamePlay;

    private void Awake()
    {
        intance = this;

        // Keys combine a base name with an upgrade level, e.g. with Soda7Up at 2 the key becomes
        // "soda2".
        soda1 = LoadImage("soda" + GameSetting.Soda7Up);
        meat = LoadImage("meat");
        salad = LoadImage("salad");

        subway = LoadImage("bun" + GameSetting.Bun7Up);

        bunFire = LoadImage("bunFire");
        bun = LoadImage("bun");
        bunDone = LoadImage("bunDone");
        soda0 = LoadImage("sodaEmpty" + GameSetting.Soda7Up);
        topSW = LoadImage("top" + GameSetting.Bun7Up);
        sodaMachine = LoadImage("sodaMachine" + GameSetting.MachineSoda7Up);

        dishSubway = LoadImage("dish-subway");
    }

    private void OnEnable()
    {
        LoadImageOnScreen();

    }
    void Start()
    {
        // The skin name is the soup machine level as text; Initialize(true) is called after
        // setting it so the graphic is rebuilt with that skin.
        soupSpine.initialSkinName = GameSetting.MachineSoup7Up + "";
        soupSpine.Initialize(true);
        // Dish_Bugger_Num 2 hides lock1 and 3 hides lock1 and lock2; any other value, including 1,
        // leaves both locks visible.
        if (GameSetting.Dish_Bugger_Num == 2)
        {
            lock1.SetActive(false);
        }
        else if (GameSetting.Dish_Bugger_Num == 3)
        {
            lock1.SetActive(false);
            lock2.SetActive(false);
        }

        // Same rule for pans: Round_Pan_Num 2 hides lock3, 3 hides lock3 and lock4, other values
        // hide neither.
        if (GameSetting.Round_Pan_Num == 2)
        {
            lock3.SetActive(false);
        }
        else if (GameSetting.Round_Pan_Num == 3)
        {
            lock3.SetActive(false);
            lock4.SetActive(false);
        }

        // The tutorial is spawned only outside decorate mode and when TutorialRes7.HasTutorial
        // returns true for the soup tutorial.
        if (!GameSetting.isDecorate && TutorialRes7.HasTutorial("TutorialSoup7"))
        {
            GameObject tuto = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);

            // After reparenting under Canvas/Panel, scale is reset and both offsets zeroed so the
            // RectTransform fills its anchor area inside the panel.
            tuto.transform.parent = GameObject.Find("Canvas/Panel").transform;
            tuto.transform.localScale = Vector3.one;
            tuto.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            tuto.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            tuto.SetActive(true);
        }

        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");

        // On iPad-shaped screens the trash bin moves to a fixed local position.
        if (GameSetting.ScreenIpad())
        {
            Trash.transform.localPosition = new Vector3(476f, -453f, 1f);
        }
    }
    /// <summary>
    /// Looks the key up in GameSetting.listSubway; an unknown key leaves spr null and any exception
    /// from the lookup is swallowed, so callers get either the sprite or null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite spr = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out spr);
        }
        catch (Exception)
        { }
        return spr;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LoadImageOnScreen()
    {
        btnBun.sprite = LoadImage("btnBun" + GameSetting.Bun7Up);
        bg.sprite = LoadImage("bgRes7");
        table.sprite = LoadImage("tableRes7");
        // Oven sprites follow the pan count, e.g. Round_Pan_Num 3 loads "bread-oven-3", "bar3" and
        // "lo3".
        btnOven.sprite = LoadImage("bread-oven-" + GameSetting.Round_Pan_Num);
        barOven.sprite = LoadImage("bar" + GameSetting.Round_Pan_Num);
        barOven2.sprite = LoadImage("lo" + GameSetting.Round_Pan_Num);
        // FoodID1 sets which ingredient buttons appear: 1 none, 2 meat and salad, 3 adds cheese, 4
        // adds tomato. The cheese and tomato sprites that ImageSW copies are loaded only in the
        // cases that show those buttons. Buttons are only switched on here, never off.
        switch (GameSetting.FoodID1)
        {
            case 1:
                break;
            case 2:
                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);
                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);
                break;
            case 3:
                cheese = LoadImage("cheese");
                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);

                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);

                btnCheese.gameObject.SetActive(true);
                btnCheese.sprite = LoadImage("btnCheese" + GameSetting.Cheese7Up);
                break;
            case 4:
                cheese = LoadImage("cheese");
                tomato = LoadImage("tomato");

                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);

                btnCheese.gameObject.SetActive(true);
                btnCheese.sprite = LoadImage("btnCheese" + GameSetting.Cheese7Up);

                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);

                btnTomato.gameObject.SetActive(true);
                btnTomato.sprite = LoadImage("btnTomato" + GameSetting.Tomato7Up);
                break;
            default:
                break;
        }

        // Donut sprites and buttons load only when FoodID2 is 1; otherwise those fields keep
        // whatever they already held.
        diskDonut = LoadImage("dish-donut");
        if (GameSetting.FoodID2 == 1)
        {
            donutDone = LoadImage("donutDone" + GameSetting.Donut7Up);
            donutFire = LoadImage("donutBurn" + GameSetting.Donut7Up);
            donut = LoadImage("donutCooking" + GameSetting.Donut7Up);

            btnDonut.gameObject.SetActive(true);
            btnDonut.sprite = LoadImage("btnDonut" + GameSetting.Donut7Up);

            btnPanDonut.gameObject.SetActive(true);
            btnPanDonut.sprite = LoadImage("panDonut" + GameSetting.DonutMachine7Up);

        }

        // For soup the btnSoupMachine object is shown, while the machine sprite is placed on
        // btnSoup.
        if (GameSetting.FoodID3 == 1)
        {
            soup = LoadImage("soup" + GameSetting.Soup7Up);

            btnSoupMachine.gameObject.SetActive(true);
            btnSoup.sprite = LoadImage("soupMachine" + GameSetting.MachineSoup7Up);
        }
    }

    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;
}
