/*
 * Loads saved upgrade levels and cooking times from player preferences into static fields of
 * GameSetting and the per-shop data classes (MexicanData, DonutData, CakeShopData, CreamData), so
 * other scripts read them from memory. OnEnable raises the static startGame flag, and Start runs
 * InitValue before the daily-reward check. ResetGame wipes every stored preference, runs the same
 * InitValue load again and then resets Database. LoadObjectBundle is a coroutine that loads a
 * local asset bundle through the download cache and keeps both the request and the resulting
 * bundle in GameSetting.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetData : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every SetData instance and readable without a reference. It is
    /// set to true on each enable, and nothing in this class sets it back to false.
    /// </summary>
    public static bool startGame;
    private void OnEnable()
    {
        // OnEnable runs before Start, so the flag is already true by the time InitValue fills in
        // the saved values.
        startGame = true;
    }
    private void Start()
    {
        // Loads the stored values when this object starts, so scripts that read GameSetting after
        // this point see the player's saved levels rather than the static field defaults.
        InitValue();
        // HasKey only checks that the key exists, not its value, so any stored TutorialDay1 value
        // turns on ShowDaily. Nothing here sets ShowDaily back to 0.
        if (PlayerPrefs.HasKey("TutorialDay1"))
        {
            PlayerPrefs.SetInt("ShowDaily",1);
        }
    }

    /// <summary>
    /// Static, so ResetGame and other scripts can reload everything without a SetData instance.
    /// Upgrade levels read directly default to 1; the times default to 4 (burger group), 7 (rice,
    /// soup and tea group) or 5 (later groups). The four data classes use their own GetValues and
    /// GetTime helpers, whose defaults are set inside those helpers. Several key strings, such as
    /// "CheeseUp", "SodaUp" and "TimeSoda", are passed both here and to a helper.
    /// </summary>
    public static void InitValue()
    {
        // The stored key "Pan1" differs from the field name. SetInfoProduct increments this value
        // and writes it back under the same key, up to 4.
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 1);
        // Read from "Disk1"; SetInfoProduct writes the dish level back under this key.
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 1);
        GameSetting.MeatUp = PlayerPrefsX.GetInt("MeatUp", 1);
        GameSetting.BaconUp = PlayerPrefsX.GetInt("BaconUp", 1);
        GameSetting.BurgerUp = PlayerPrefsX.GetInt("BurgerUp", 1);
        GameSetting.TomatoUp = PlayerPrefsX.GetInt("TomatoUp", 1);
        GameSetting.CokeUp = PlayerPrefsX.GetInt("CokeUp", 1);
        GameSetting.LettuceUp = PlayerPrefsX.GetInt("LettuceUp", 1);
        GameSetting.CheeseUp = PlayerPrefsX.GetInt("CheeseUp", 1);
        GameSetting.SodaUp = PlayerPrefsX.GetInt("SodaUp", 1);
        // Default of 4. Buying a Round_Pan upgrade in SetInfoProduct overwrites both this field
        // and the stored "TimeMeat" with that popup's setNew value.
        GameSetting.TimeMeat = PlayerPrefsX.GetInt("TimeMeat", 4);
        GameSetting.TimeSoda = PlayerPrefsX.GetInt("TimeSoda", 4);
        // Mexican-shop values go through MexicanData's own lookup instead of PlayerPrefsX, so the
        // stored key and default are decided there.
        MexicanData.BurritoUp = MexicanData.GetValues("BurritoUp");
        MexicanData.TacoUp = MexicanData.GetValues("TacoUp");
        MexicanData.CheeseUp = MexicanData.GetValues("CheeseUp");
        MexicanData.SaladUp = MexicanData.GetValues("SaladUp");
        MexicanData.SodaMachineUp = MexicanData.GetValues("SodaMachineUp");
        MexicanData.GuacamolMachineUp = MexicanData.GetValues("GuacamolMachineUp");
        MexicanData.TomatoUp = MexicanData.GetValues("TomatoUp");
        MexicanData.MeatTacoUp = MexicanData.GetValues("MeatTacoUp");
        MexicanData.MeatBurritoUp = MexicanData.GetValues("MeatBurritoUp");
        MexicanData.SodaUp = MexicanData.GetValues("SodaUp");
        MexicanData.GuacamolUp = MexicanData.GetValues("GuacamolUp");
        MexicanData.RiceUp = MexicanData.GetValues("RiceUp");
        MexicanData.TimeBurrito = MexicanData.GetTime("TimeBurrito");
        MexicanData.TimeTaco = MexicanData.GetTime("TimeTaco");
        MexicanData.TimeMachineGuacamol = MexicanData.GetTime("TimeMachineGuacamol");
        MexicanData.TimeSoda = MexicanData.GetTime("TimeSoda");
        DonutData.ChocolateIcingUp = DonutData.GetValues("ChocolateIcingUp");
        DonutData.ChocolateUp = DonutData.GetValues("ChocolateUp");
        DonutData.CoffeMachineUp = DonutData.GetValues("CoffeMachineUp");
        DonutData.CoffeUp = DonutData.GetValues("CoffeUp");
        DonutData.HoleMachineUp = DonutData.GetValues("HoleMachineUp");
        DonutData.JellyUp = DonutData.GetValues("JellyUp");
        DonutData.HoleUp = DonutData.GetValues("HoleUp");
        DonutData.SugarUp = DonutData.GetValues("SugarUp");
        DonutData.SwirlUp = DonutData.GetValues("SwirlUp");
        DonutData.VanillaUp = DonutData.GetValues("VanillaUp");
        // The field is TimeDonutPan, but the key passed is "TimeDonut". Any code that saves this
        // time has to use that key for it to be read back here.
        DonutData.TimeDonutPan = DonutData.GetTime("TimeDonut");
        DonutData.TimeHole = DonutData.GetTime("TimeHole");
        DonutData.TimeCoffe = DonutData.GetTime("TimeCoffe");
        GameSetting.RiceUp = PlayerPrefsX.GetInt("RiceUp", 1);
        GameSetting.SeaweedUp = PlayerPrefsX.GetInt("SeaweedUp", 1);
        GameSetting.AvocadoUp = PlayerPrefsX.GetInt("AvocadoUp", 1);
        GameSetting.TunaUp = PlayerPrefsX.GetInt("TunaUp", 1);
        GameSetting.SalmonUp = PlayerPrefsX.GetInt("SalmonUp", 1);
        GameSetting.GingerUp = PlayerPrefsX.GetInt("GingerUp", 1);
        GameSetting.WasabiUp = PlayerPrefsX.GetInt("WasabiUp", 1);
        GameSetting.OnionUp = PlayerPrefsX.GetInt("OnionUp", 1);
        GameSetting.TeaUp = PlayerPrefsX.GetInt("TeaUp", 1);
        GameSetting.TeaMachineUp = PlayerPrefsX.GetInt("TeaMachineUp", 1);
        GameSetting.SoupUp = PlayerPrefsX.GetInt("SoupUp", 1);
        GameSetting.PanSushiUp = PlayerPrefsX.GetInt("PanSushiUp", 1);
        GameSetting.PanSoupUp = PlayerPrefsX.GetInt("PanSoupUp", 1);
        // This group of times defaults to 7, unlike the 4 used for the burger group above.
        GameSetting.TimeRice = PlayerPrefsX.GetInt("TimeRice", 7);
        GameSetting.TimeSoup = PlayerPrefsX.GetInt("TimeSoup", 7);
        GameSetting.TimeTea = PlayerPrefsX.GetInt("TimeTea", 7);
        GameSetting.SoupUp2 = PlayerPrefsX.GetInt("SoupUp2", 1);
        GameSetting.Soda3Up = PlayerPrefsX.GetInt("Soda3Up", 1);
        GameSetting.FishUp = PlayerPrefsX.GetInt("FishUp", 1);
        GameSetting.ShrimpUp = PlayerPrefsX.GetInt("ShrimpUp", 1);
        GameSetting.LemondUp = PlayerPrefsX.GetInt("LemondUp", 1);
        GameSetting.SaladsUp = PlayerPrefsX.GetInt("SaladsUp", 1);
        GameSetting.MazineUp = PlayerPrefsX.GetInt("MazineUp", 1);
        GameSetting.CokeMachineUp = PlayerPrefsX.GetInt("CokeMachineUp", 1);
        GameSetting.Lettuce2Up = PlayerPrefsX.GetInt("Lettuce2Up", 1);
        GameSetting.SoupMachineUp = PlayerPrefsX.GetInt("SoupMachineUp", 1);
        // From here on, the times that are read directly default to 5.
        GameSetting.TimeShrimp = PlayerPrefsX.GetInt("TimeShrimp", 5);
        GameSetting.TimeFish = PlayerPrefsX.GetInt("TimeFish", 5);
        GameSetting.TimeMachinCoke = PlayerPrefsX.GetInt("TimeMachinCoke", 5);
        GameSetting.TimeSoup2 = PlayerPrefsX.GetInt("TimeSoup2", 5);
        GameSetting.PeppersUp = PlayerPrefsX.GetInt("PeppersUp", 1);
        GameSetting.ChickenUp = PlayerPrefsX.GetInt("ChickenUp", 1);
        GameSetting.ChickenMachineUp = PlayerPrefsX.GetInt("ChickenMachineUp", 1);
        GameSetting.BunPizzaUp = PlayerPrefsX.GetInt("BunPizzaUp", 1);
        GameSetting.PepperoniUp = PlayerPrefsX.GetInt("PepperoniUp", 1);
        GameSetting.MozarellaUp = PlayerPrefsX.GetInt("MozarellaUp", 1);
        GameSetting.SauceUp = PlayerPrefsX.GetInt("SauceUp", 1);
        GameSetting.SodaPizzaUp = PlayerPrefsX.GetInt("SodaPizzaUp", 1);
        GameSetting.MushroomsUp = PlayerPrefsX.GetInt("MushroomsUp", 1);
        GameSetting.MSodaPizzaUp = PlayerPrefsX.GetInt("MSodaPizzaUp", 1);
        GameSetting.TimePizzaMachine = PlayerPrefsX.GetInt("TimePizzaMachine", 5);
        GameSetting.TimeChicken = PlayerPrefsX.GetInt("TimeChicken", 5);
        GameSetting.TimeSodaPizza = PlayerPrefsX.GetInt("TimeSodaPizza", 5);
        //map 7
        GameSetting.DonutMachine7Up = PlayerPrefsX.GetInt("DonutPan7",1);
        // The map 7 group starts just above, with DonutMachine7Up read from the key "DonutPan7",
        // which does not match its field name. The other map 7 keys match their field names, with
        // levels defaulting to 1 and times to 5.
        GameSetting.Donut7Up = PlayerPrefsX.GetInt("Donut7Up",1);
        GameSetting.Bun7Up = PlayerPrefsX.GetInt("Bun7Up",1);
        GameSetting.Soda7Up = PlayerPrefsX.GetInt("Soda7Up",1);
        GameSetting.MachineSoda7Up = PlayerPrefsX.GetInt("MachineSoda7Up",1);
        GameSetting.Salad7Up = PlayerPrefsX.GetInt("Salad7Up",1);
        GameSetting.Meat7Up = PlayerPrefsX.GetInt("Meat7Up",1);
        GameSetting.Cheese7Up = PlayerPrefsX.GetInt("Cheese7Up",1);
        GameSetting.Tomato7Up = PlayerPrefsX.GetInt("Tomato7Up",1);
        GameSetting.Soup7Up = PlayerPrefsX.GetInt("Soup7Up",1);
        GameSetting.MachineSoup7Up= PlayerPrefsX.GetInt("MachineSoup7Up",1);
        GameSetting.TimeSoda7 = PlayerPrefsX.GetInt("TimeSoda7",5);
        GameSetting.TimeBun7 = PlayerPrefsX.GetInt("TimeBun7",5);
        GameSetting.TimeDonut7 = PlayerPrefsX.GetInt("TimeDonut7",5);
        GameSetting.TimeSoup7 = PlayerPrefsX.GetInt("TimeSoup7",5);
        // The cake and cream groups only load upgrade levels through their classes' GetValues; no
        // time values are loaded for them here.
        CakeShopData.StrawBerryUp = CakeShopData.GetValues("StrawBerryUp");
        CakeShopData.ChocolateFlakeUp = CakeShopData.GetValues("ChocolateFlakeUp");
        CakeShopData.BlueBurryUp = CakeShopData.GetValues("BlueBurryUp");
        CakeShopData.PinkUp = CakeShopData.GetValues("PinkUp");
        CakeShopData.ChocolateIcingUp = CakeShopData.GetValues("ChocolateIcingUp");
        CakeShopData.WhiteUp = CakeShopData.GetValues("WhiteUp");
        CakeShopData.CreamUp = CakeShopData.GetValues("CreamUp");
        CakeShopData.CreamMachineUp = CakeShopData.GetValues("CreamMachineUp");
        CakeShopData.CanolliUp = CakeShopData.GetValues("CanolliUp");
        CakeShopData.VanillaUp = CakeShopData.GetValues("VanillaUp");
        CreamData.WaffleUp = CreamData.GetValues("WaffleUp");
        CreamData.CreamWaffleUp = CreamData.GetValues("CreamWaffleUp");
        CreamData.SauceUp = CreamData.GetValues("SauceUp");
        CreamData.CherryUp = CreamData.GetValues("CherryUp");
        CreamData.CookieUp = CreamData.GetValues("CookieUp");
        CreamData.CreamCookieUp = CreamData.GetValues("CreamCookieUp");
        CreamData.ChocolateUp = CreamData.GetValues("ChocolateUp");
        CreamData.SprinkesUp = CreamData.GetValues("SprinkesUp");
        CreamData.BeerMachineUp = CreamData.GetValues("BeerMachineUp");
        CreamData.BeerUp = CreamData.GetValues("BeerUp");
    }

    /// <summary>
    /// Order matters. Deleting the preferences first means InitValue cannot pick up the old saved
    /// levels, and running InitValue resets the static fields, which would otherwise keep their old
    /// values in memory.
    /// </summary>
    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        InitValue();
        // The database is reset only after the preference-backed statics have been reloaded.
        Database.ResetDatabase();
    }

    public IEnumerator LoadObjectBundle()
    {
        GameSetting.wwwMexican = WWW.LoadFromCacheOrDownload("file:///" + Application.persistentDataPath + "/PATH_ASSETBUNDLE/mexican.android", 1);

        // Suspends the coroutine until the WWW request finishes, so the error and assetBundle
        // properties are final when the code below reads them.
        yield return GameSetting.wwwMexican;

        // A null error means the load succeeded. On failure, bundleMexican keeps whatever value it
        // had before, and the failed request stays stored in wwwMexican.
        if (GameSetting.wwwMexican.error == null) {
            GameSetting.bundleMexican = GameSetting.wwwMexican.assetBundle;
            Debug.LogError("read complete");
        }

    }
}
