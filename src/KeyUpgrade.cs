// The PlayerPrefs keys of each restaurant's upgrade levels (1 Burger, 2 Cake, 3 Mexican, 4 Donut, 5 Deli, 6 Sushi,
// 7 Pizza, 8 Seafood, 9 Ice cream), as the upgrade screens save them; a restaurant is fully upgraded when all are 3.
public static class KeyUpgrade
{
    /// <summary>
    /// Burger, 10 keys. Pan1 and Disk1 have no Up suffix, so a key can't be built by adding Up to
    /// an item name: each string must match exactly the key its upgrade screen saves under.
    /// </summary>
    public static string[] ListKeyUpradeShop1 = { "Pan1", "Disk1", "BurgerUp", "MeatUp", "TomatoUp", "BaconUp", "CokeUp", "SodaUp", "CheeseUp", "LettuceUp" };
    /// <summary>
    /// Cake, 14 keys, all with the CakeShop prefix.
    /// </summary>
    public static string[] ListKeyUpradeShop2 = { "CakeShopPanVanillaUp", "CakeShopDishCakeUp", "CakeShopDishCanolliUp", "CakeShopPanCanolli", "CakeShopVanillaUp", "CakeShopStrawBerryUp", "CakeShopChocolateFlakeUp", "CakeShopBlueBurryUp", "CakeShopPinkUp", "CakeShopChocolateIcingUp", "CakeShopWhiteUp", "CakeShopCreamUp", "CakeShopCreamMachineUp", "CakeShopCanolliUp" };
    /// <summary>
    /// Mexican, 16 keys, the longest list.
    /// </summary>
    public static string[] ListKeyUpradeShop3 = { "MexicanPanBurrito", "MexicanDishBurrito", "MexicanPanTaco", "MexicanDishTaco", "MexicanBurritoUp", "MexicanTacoUp", "MexicanCheeseUp", "MexicanSaladUp", "MexicanTomatoUp", "MexicanMeatTacoUp", "MexicanMeatBurritoUp", "MexicanRiceUp", "MexicanSodaUp", "MexicanSodaMachineUp", "MexicanGuacamolUp", "MexicanGuacamolMachineUp" };
    public static string[] ListKeyUpradeShop4 = { "DonutPanDonut", "DonutDishDonut", "DonutVanillaUp", "DonutChocolateUp", "DonutChocolateIcingUp", "DonutSugarUp", "DonutSwirlUp", "DonutJellyUp", "DonutHoleUp", "DonutHoleMachineUp", "DonutCoffeUp", "DonutCoffeMachineUp" };
    /// <summary>
    /// Deli, 14 keys; DonutPan7 and DishDonut7 are used as they stand, and the 7 keeps them apart
    /// from the Donut keys.
    /// </summary>
    public static string[] ListKeyUpradeShop5 = { "SubwayPan", "SubwayDish", "DonutPan7", "DishDonut7", "Bun7Up", "Donut7Up", "Meat7Up", "Cheese7Up", "Tomato7Up", "Salad7Up", "Soda7Up", "MachineSoda7Up", "Soup7Up", "MachineSoup7Up" };
    /// <summary>
    /// Sushi, 14 keys with no restaurant prefix. PlayerPrefs has one key space, so SoupUp here and
    /// SoupUp2 in Seafood must stay different, or both restaurants would read and write one saved
    /// level.
    /// </summary>
    public static string[] ListKeyUpradeShop6 = { "PanSushiUp", "PanSoupUp", "DishSushiUp", "RiceUp", "SeaweedUp", "AvocadoUp", "TunaUp", "SalmonUp", "GingerUp", "WasabiUp", "OnionUp", "TeaUp", "TeaMachineUp", "SoupUp" };
    public static string[] ListKeyUpradeShop7 = { "OvenPizza", "DishPizza", "BunPizzaUp", "SauceUp", "PepperoniUp", "MozarellaUp", "MushroomsUp", "PeppersUp", "ChickenUp", "ChickenMachineUp", "SodaPizzaUp", "MSodaPizzaUp" };
    /// <summary>
    /// Seafood, 14 keys; Lettuce2Up and Soda3Up differ from Burger's LettuceUp and SodaUp only by
    /// their digits.
    /// </summary>
    public static string[] ListKeyUpradeShop8 = { "FishPan", "FishPlate", "ShrimpPan", "ShrimpPlate", "FishUp", "ShrimpUp", "LemondUp", "SaladsUp", "Lettuce2Up", "MazineUp", "Soda3Up", "CokeMachineUp", "SoupUp2", "SoupMachineUp" };
    public static string[] ListKeyUpradeShop9 = { "IceCreamPanWaffle", "IceCreamDishWaffle", "IceCreamPanCookie", "IceCreamDishCookie", "IceCreamWaffleUp", "IceCreamCreamWaffleUp", "IceCreamSauceUp", "IceCreamCherryUp", "IceCreamCookieUp", "IceCreamCreamCookieUp", "IceCreamChocolateUp", "IceCreamSprinkesUp", "IceCreamBeerUp", "IceCreamBeerMachineUp" };
}
