/*
 * Sets up the pizza restaurant's game scene from the level's settings. Awake fills the sprite
 * fields from GameSetting.listPizza, each keyed by a name plus that item's upgrade level. OnEnable
 * skins the background, table and station buttons, shows the stations that FoodID1 and FoodID2
 * open, and lifts the locks of the ovens and dishes owned. Start adds the pizza tutorial when it
 * is due, and the static instance set in Awake exposes LoadImage, SetAnimationBin and
 * ActiveDoubleCoin.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

// The pizza restaurant's scene: its sprites, the stations the level opens (FoodID1/FoodID2), the bin.
public class FoodManager6 : MonoBehaviour
{
    public static FoodManager6 instance;

    public Sprite _soda, _soda0, _machine0, _chicken;
    public Sprite _pizza, _pizzaDone, _pizzaBurn;
    public Sprite _sauce, _pepperoni, _mozarella, _mushroom, _peppers;

    [SerializeField]
    Image btnBunPizza, btnSauce, btnMozarella, btnPeppers, btnMushrooms, btnPepperoni, btnChicken;
    [SerializeField]
    Image bg, table;
    [SerializeField]
    GameObject[] lockOven, lockDish, doubleCoinOven;

    public SkeletonGraphic Trash;
    public Image top, bot;
    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    void Awake()
    {
        instance = this;
        // Keys join a name and an upgrade level: with SodaPizzaUp 2 the full soda is "soda2". A
        // key missing from listPizza leaves the field null.
        _soda = LoadImage("soda" + GameSetting.SodaPizzaUp);
        _soda0 = LoadImage("sodaEmpty" + GameSetting.SodaPizzaUp);
        _pizza = LoadImage("pizza" + GameSetting.BunPizzaUp);
        _pizzaDone = LoadImage("pizzaDone" + GameSetting.BunPizzaUp);
        _pizzaBurn = LoadImage("pizzaBurn" + GameSetting.BunPizzaUp);
        _sauce = LoadImage("sauce" + GameSetting.SauceUp);
        _mozarella = LoadImage("mozarella" + GameSetting.MozarellaUp);
        _peppers = LoadImage("peppers" + GameSetting.PeppersUp);
        _mushroom = LoadImage("mushroom" + GameSetting.MushroomsUp);
        _pepperoni = LoadImage("pepperoni" + GameSetting.PepperoniUp);
    }

    void OnEnable()
    {
        bg.sprite = LoadImage("bg-pizza");
        table.sprite = LoadImage("table-pizza");
        btnBunPizza.sprite = LoadImage("btnPizza" + GameSetting.BunPizzaUp);
        btnSauce.sprite = LoadImage("btnSauce" + GameSetting.SauceUp);
        btnMozarella.sprite = LoadImage("btnMozarella" + GameSetting.MozarellaUp);
        // FoodID1: 1 sauce and mozarella, 2 + peppers, 3 + mushrooms, 4 + pepperoni
        if (GameSetting.FoodID1 >= 2)
        {
            btnPeppers.sprite = LoadImage("btnPeppers" + GameSetting.PeppersUp);
            btnPeppers.gameObject.SetActive(true);
        }
        if (GameSetting.FoodID1 >= 3)
        {
            btnMushrooms.sprite = LoadImage("btnMushroom" + GameSetting.MushroomsUp);
            btnMushrooms.gameObject.SetActive(true);
        }
        if (GameSetting.FoodID1 >= 4)
        {
            btnPepperoni.sprite = LoadImage("btnPepperoni" + GameSetting.PepperoniUp);
            btnPepperoni.gameObject.SetActive(true);
        }
        // FoodID2: the chicken machine
        if (GameSetting.FoodID2 >= 1)
        {
            _chicken = LoadImage("chicken" + GameSetting.ChickenUp);
            _machine0 = LoadImage("chickenMachine" + GameSetting.ChickenMachineUp);
            btnChicken.sprite = _machine0;
            btnChicken.transform.parent.gameObject.SetActive(true);
        }
        // Clears Square_Pan_Num - 1 locks from the front of lockOven: with 3 ovens, lockOven[0]
        // and [1] go; with 1 oven, none do. The dish loop does the same with Dish_Hotdog_Num.
        for (int i = 0; i < GameSetting.Square_Pan_Num - 1; i++)
        {
            lockOven[i].SetActive(false);
        }
        for (int i = 0; i < GameSetting.Dish_Hotdog_Num - 1; i++)
        {
            lockDish[i].SetActive(false);
        }
    }

    void Start()
    {
        // Skipped in decorate mode. The tutorial goes under Canvas/Panel, and zero offsets stretch
        // it to fill that panel.
        if (!GameSetting.isDecorate && TutorialController.HasTutorial("TutorialPizzaDay1"))
        {
            GameObject tuto = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
            tuto.transform.parent = GameObject.Find("Canvas/Panel").transform;
            tuto.name = "TutorialRes6";
            tuto.transform.localScale = Vector3.one;
            tuto.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            tuto.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            tuto.SetActive(true);
        }
        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// A missing key returns null, and any exception from the lookup is caught, so null comes back
    /// then too.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite spr = null;
        try
        {
            GameSetting.listPizza.TryGetValue(name, out spr);
        }
        catch (Exception)
        { }
        return spr;
    }

    /// <summary>
    /// Plays the bin's animation once from its start: Initialize(true) rebuilds the skeleton so the
    /// new starting animation takes effect, and clearing freeze lets it move.
    /// </summary>
    public void SetAnimationBin()
    {
        Trash.freeze = false;
        Trash.startingAnimation = "animation";
        Trash.startingLoop = false;
        Trash.Initialize(true);
    }

    /// <summary>
    /// Marks each open oven, one per Square_Pan_Num, so doubleCoinOven needs at least that many
    /// entries.
    /// </summary>
    public void ActiveDoubleCoin()
    {
        for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
        {
            doubleCoinOven[i].SetActive(true);
        }
    }
}
