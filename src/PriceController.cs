/*
 * Computes the coin value of a three-item order and records achievement and daily-goal progress
 * for each item it prices. PriceOder first works out the active scene by testing a fixed chain of
 * manager singletons. It then looks up each of the three item codes in that scene's own table,
 * summing price constants from GameSetting, CakeShopData, MexicanData, DonutData or CreamData. The
 * sum is doubled at the end when GameConstan.doubleCoin is set. Progress calls happen inside the
 * same lookup, so every call both prices and records an order, and calling it twice for one order
 * records it twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Its only member is a static method, so callers use PriceController.PriceOder directly; no
/// instance of this component has to exist for pricing to work.
/// </summary>
public class PriceController : MonoBehaviour
{
    /// <summary>
    /// Returns the summed price of the three item codes under the active scene's table. Each code
    /// is handled on its own. A code with no case in that table adds nothing and records nothing. A
    /// repeated code is priced, and its progress calls made, once per occurrence.
    /// </summary>
    public static int PriceOder(int indexFod1, int indexFod2, int indexFod3, bool isNole)
    {
        // Stays 0 when none of the managers below is found. That sends the switch to its default
        // branch, so the result is 0.
        int numScene = 0;
        // Only ever increased inside the per-scene loops, then doubled once at the end if the flag
        // is set.
        int totalPrice = 0;
        // Managers are tested in this fixed order and the first whose static instance tests true
        // wins. If two were present at once, the earlier one in this chain decides which price
        // table is used. The scene number follows the position in this chain, not the digit in
        // each manager's name.
        if (FoodManage.instance)
        {
            // FoodManage yields 1, whose case prices from the GameSetting meat, bun and topping
            // constants.
            numScene = 1;
        }
        else if (FoodManager8.intance)
        {
            // FoodManager8 yields 2, whose case prices from CakeShopData.
            numScene = 2;
        }
        else if (FoodManage4.instance)
        {
            // FoodManage4 yields 3, whose case prices from the GameSetting rice, filling, soup and
            // tea constants.
            numScene = 3;
        }
        else if (FoodManage1.instance)
        {
            // FoodManage1 yields 4, not 1; its case prices from MexicanData.
            numScene = 4;
        }
        else if (FoodManage2.instance)
        {
            // FoodManage2 yields 5, whose case prices from DonutData.
            numScene = 5;
        }
        else if (FoodManager7.intance)
        {
            // FoodManager7 yields 6, whose case uses the GameSetting constants ending in 7.
            numScene = 6;
        }
        else if (FoodManager6.instance)
        {
            // FoodManager6 yields 7, whose case uses PriceBunPizza and related GameSetting
            // constants.
            numScene = 7;
        }
        else if (FoodManager5.instance)
        {
            // FoodManager5 yields 8, the only case that also advances DailyTaskControl.
            numScene = 8;
        }
        else if (FoodManager9.instance)
        {
            // FoodManager9 is tested last, so it decides the scene only when none of the eight
            // managers above is present; its case prices from CreamData.
            numScene = 9;
        }

                // Packing the codes into a list lets every scene block walk them with the same
                // index loop. Slot order does not change the total, because each code is priced
                // alone and added. It only sets the order in which progress calls fire.
                List<int> order = new List<int>();
        order.Add(indexFod1);
        order.Add(indexFod2);
        order.Add(indexFod3);
        // Every block below has the same shape: loop over the three codes, add the sum of that
        // recipe's component prices, then call the progress hooks the recipe earns. Codes are
        // scene-specific, so the same number means a different recipe and price in each case.
        // Codes must therefore match the scene that is active when this runs.
        switch (numScene)
        {
            case 1:
                // The count of three matches the three entries added above; the list never holds
                // more.
                for (int i = 0; i < 3; i++)
                {
                    // Each slot is looked up on its own; a code appearing in two slots is priced
                    // twice and its achievement calls fire twice.
                    switch (order[i])
                    {
                        // Code 1 is the meat-plus-bun base. Codes 2–5 add one or two topping
                        // prices to this same base and also call AchievementAndDailyGoalTopping.
                        // For example, code 4 totals PriceMeat + PriceBurger + PriceBacon +
                        // PriceChesse and makes two progress calls.
                        case 1:
                            totalPrice += GameSetting.PriceMeat + GameSetting.PriceBurger;
                            AchievementControl.AchievementServeBurgers();
                            break;
                        case 2:
                            totalPrice += GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceChesse;
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            totalPrice += GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce;
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceBacon + GameSetting.PriceChesse;
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                           
                            break;
                        case 5:
                            totalPrice += GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce + GameSetting.PriceTomato;
                            AchievementControl.AchievementServeBurgers();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Code 8 is priced alone with no progress call. Codes 6 and 7 have no case
                        // here and fall to default, adding nothing.
                        case 8:
                            totalPrice += GameSetting.PriceSoda;
                          
                            break;
                        // Unknown codes, including 0, are skipped rather than rejected, so a slot
                        // holding one contributes 0 to the total.
                        default:
                            break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–9 each combine PriceVanilla with two more component prices, and
                        // each calls both AchievementServeCakes and the topping hook.
                        case 1:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PricePink;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 2:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PricePink;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceChocolateIcing;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PriceChocolateIcing;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceWhite;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PriceWhite;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PricePink + CakeShopData.PriceBlueBurry;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing + CakeShopData.PriceBlueBurry;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceWhite + CakeShopData.PriceBlueBurry;
                            AchievementControl.AchievementServeCakes();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 10–12 are two-part variants: PriceVanilla plus one component,
                        // recorded through AchievementServeCakes only, with no topping call.
                        case 10:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PricePink;
                            AchievementControl.AchievementServeCakes();
                            break;
                        case 11:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing;
                            AchievementControl.AchievementServeCakes();
                            break;
                        case 12:
                            totalPrice += CakeShopData.PriceVanilla + CakeShopData.PriceWhite;
                            AchievementControl.AchievementServeCakes();
                            break;
                        // Codes 13 and 14 are single-price extras with no progress call.
                        case 13:
                            totalPrice += CakeShopData.PriceCanolli;
                            break;
                        case 14:
                            totalPrice += CakeShopData.PriceCream;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Every code from 1 to 16 starts from PriceRice. In each pair, the even
                        // code adds PriceSeaWeed to the odd one: 1 is Rice + Tuna and 2 is Rice +
                        // SeaWeed + Tuna. Codes 1–8 record only AchievementServeRolls.
                        case 1:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceTuna;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 2:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 3:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSalmon;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 4:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 5:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceAvocado;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 6:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 7:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 8:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado;
                            AchievementControl.AchievementServeRolls();
                            break;
                        // Codes 9–16 repeat the fillings of codes 1–8 in the same order, with
                        // PriceWasabi added and a topping call made. Code 10, for instance, is
                        // code 2 plus wasabi: Rice + SeaWeed + Tuna + Wasabi.
                        case 9:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 10:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 11:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSalmon + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 12:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 13:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceAvocado + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 14:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 15:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        case 16:
                            totalPrice += GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeRolls();
                            break;
                        // The side items form a separate range starting at 33, so codes 17 to 32
                        // have no case and add nothing. Of the three, only 34, which adds
                        // PriceOnion to the soup price, counts as a topping.
                        case 33:
                            totalPrice += GameSetting.PriceSoup;
                            break;
                        case 34:
                            totalPrice += GameSetting.PriceSoup + GameSetting.PriceOnion;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 35:
                            totalPrice += GameSetting.PriceTea;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1 and 2 build on PriceBurrito + PriceMeatBurrito and feed
                        // AchievementServeQuesadillas. Code 2 adds PriceRice and makes a topping
                        // call.
                        case 1:
                            totalPrice += MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito;
                            AchievementControl.AchievementServeQuesadillas();
                            break;
                        case 2:
                            totalPrice += MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito + MexicanData.PriceRice;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeQuesadillas();
                            break;
                        // Codes 3–9 build on PriceTaco + PriceMeatTaco plus up to three of the
                        // tomato, salad and cheese prices, and each feeds AchievementServeTaco.
                        // Code 4 adds salad without a topping call; codes 5–9 each make one.
                        case 3:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco;
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 4:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceSalad;
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 5:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 6:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceSalad;
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceTomato;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeTaco();
                            break;
                        case 8:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad;
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            totalPrice += MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad + MexicanData.PriceCheese;
                            AchievementControl.AchievementServeTaco();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 10 and 11 have no case in this scene; 12 and 13 are single-price
                        // extras with no progress call.
                        case 12:
                            totalPrice += MexicanData.PriceSoda;
                            break;
                        case 13:
                            totalPrice += MexicanData.PriceGuacamol;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–5 start from DonutData.PriceVanilla, and codes 6–10 repeat the
                        // same toppings on PriceChocolate, so code n+5 differs from code n only in
                        // its base price. For example, 3 is Vanilla + ChocolateIcing + Swirl and 8
                        // is Chocolate + ChocolateIcing + Swirl. The plain bases, 1 and 6, make no
                        // topping call.
                        case 1:
                            totalPrice += DonutData.PriceVanilla;
                            AchievementControl.AchievementServeDonut();
                            break;
                        case 2:
                            totalPrice += DonutData.PriceVanilla + DonutData.PriceChocolateIcing;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            totalPrice += DonutData.PriceVanilla + DonutData.PriceChocolateIcing + DonutData.PriceSwirl;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += DonutData.PriceVanilla + DonutData.PriceSugar;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            totalPrice += DonutData.PriceVanilla + DonutData.PriceSugar + DonutData.PriceJelly;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            totalPrice += DonutData.PriceChocolate;
                            AchievementControl.AchievementServeDonut();
                            break;
                        case 7:
                            totalPrice += DonutData.PriceChocolate + DonutData.PriceChocolateIcing;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            totalPrice += DonutData.PriceChocolate + DonutData.PriceChocolateIcing + DonutData.PriceSwirl;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            totalPrice += DonutData.PriceChocolate + DonutData.PriceSugar;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 10:
                            totalPrice += DonutData.PriceChocolate + DonutData.PriceSugar + DonutData.PriceJelly;
                            AchievementControl.AchievementServeDonut();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 11 and 12 are priced alone and make no progress call.
                        case 11:
                            totalPrice += DonutData.PriceHole;
                            break;
                        case 12:
                            totalPrice += DonutData.PriceCoffe;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–7 sum PriceBun7 + PriceMeat7 plus optional salad, cheese and
                        // tomato prices, and each feeds AchievementServeSandwich. Code 2 adds
                        // salad without a topping call. Codes 3–7 each include cheese or tomato,
                        // and each makes one.
                        case 1:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7;
                            AchievementControl.AchievementServeSandwich();
                            break;
                        case 2:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceSalad7;
                            AchievementControl.AchievementServeSandwich();
                            break;
                        case 3:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7;
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7;
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceTomato7;
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceTomato7 + GameSetting.PriceSalad7;
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            totalPrice += GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7 + GameSetting.PriceTomato7;
                            AchievementControl.AchievementServeSandwich();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 8–10 are single-price extras with no progress call.
                        case 8:
                            totalPrice += GameSetting.PriceDonut7;
                            break;
                        case 9:
                            totalPrice += GameSetting.PriceSoda7;
                            break;
                        case 10:
                            totalPrice += GameSetting.PriceSoup7;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–12 all include PriceBunPizza and feed AchievementServePizza;
                        // codes 2 and 5 are the only ones without PriceSauce. Codes 1 and 9 make
                        // no topping call, and every other code from 2 to 12 does.
                        case 1:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza;
                            AchievementControl.AchievementServePizza();
                            break;
                        case 2:
                            totalPrice += GameSetting.PriceBunPizza + GameSetting.PriceMozarella;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            totalPrice += GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PriceSauce;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 5:
                            totalPrice += GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePeppers;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 6:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 7:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 8:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 9:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni;
                            AchievementControl.AchievementServePizza();
                            break;
                        case 10:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PricePeppers;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 11:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 12:
                            totalPrice += GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms + GameSetting.PricePeppers;
                            AchievementControl.AchievementServePizza();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 13 and 14 are extras priced alone with no progress call.
                        case 13:
                            totalPrice += GameSetting.PriceSodaPizza;
                            break;
                        case 14:
                            totalPrice += GameSetting.PriceChicken;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–4 price PriceFish with optional PriceMazine and PriceLemond and
                        // feed AchievementServeFish. Only the plain code 1 skips the topping call.
                        case 1:
                            totalPrice += GameSetting.PriceFish;
                            AchievementControl.AchievementServeFish();
                            break;
                        case 2:
                            totalPrice += GameSetting.PriceFish + GameSetting.PriceMazine;
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 3:
                            totalPrice += GameSetting.PriceFish + GameSetting.PriceLemond;
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        case 4:
                            totalPrice += GameSetting.PriceFish + GameSetting.PriceLemond + GameSetting.PriceMazine;
                            AchievementControl.AchievementServeFish();
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Codes 5–8 build on PriceShrimp. They are the only items in this method
                        // that advance DailyTaskControl.DailyGoalServeShrimps, and they also feed
                        // AchievementServeLobster. Code 8, for example, totals PriceShrimp +
                        // PriceLettuce2 + PriceSalads and makes three progress calls.
                        case 5:
                            totalPrice += GameSetting.PriceShrimp;
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 6:
                            totalPrice += GameSetting.PriceShrimp+GameSetting.PriceSalads;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 7:
                            totalPrice += GameSetting.PriceShrimp + GameSetting.PriceLettuce2;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        case 8:
                            totalPrice += GameSetting.PriceShrimp + GameSetting.PriceLettuce2 + GameSetting.PriceSalads;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            DailyTaskControl.DailyGoalServeShrimps();
                            AchievementControl.AchievementServeLobster();
                            break;
                        // Codes 9 and 10 are single-price extras with no progress call.
                        case 9:
                            totalPrice += GameSetting.PriceCoke;
                            break;
                        case 10:
                            totalPrice += GameSetting.PriceSoup2;
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 9:
                for (int i = 0; i < 3; i++)
                {
                    switch (order[i])
                    {
                        // Codes 1–3 build on PriceWaffle + PriceCreamWaffle and feed
                        // AchievementServeSudaes. Code 2 adds PriceSauce, code 3 adds PriceSauce
                        // and PriceCherry, and each of those two also makes a topping call.
                        case 1:
                            totalPrice += CreamData.PriceWaffle + CreamData.PriceCreamWaffle;
                            AchievementControl.AchievementServeSudaes();
                            break;
                        case 2:
                            totalPrice += CreamData.PriceWaffle + CreamData.PriceCreamWaffle+CreamData.PriceSauce;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeSudaes();
                            break;
                        case 3:
                            totalPrice += CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce+ CreamData.PriceCherry;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            AchievementControl.AchievementServeSudaes();
                            break;
                        // Codes 4–6 build on PriceCookie + PriceCreamCookie and call no serve
                        // achievement. Codes 5 and 6 add one topping price and make a topping
                        // call.
                        case 4:
                            totalPrice += CreamData.PriceCookie+ CreamData.PriceCreamCookie;
                            break;
                        case 5:
                            totalPrice += CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceChocolate;
                            AchievementControl.AchievementAndDailyGoalTopping(); 
                            break;
                        case 6:
                            totalPrice += CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceSprinkes;
                            AchievementControl.AchievementAndDailyGoalTopping();
                            break;
                        // Code 7 is priced from PriceBeer alone, and it is the only code here that
                        // feeds AchievementServeFloats.
                        case 7:
                            totalPrice += CreamData.PriceBeer;
                            AchievementControl.AchievementServeFloats();
                            break;
                        default:
                            break;
                    }
                }
                break;
            // Reached when no manager was found (numScene 0). No loop runs, no progress is
            // recorded, and 0 is returned.
            default:
                break;
        }
       
        // Doubling applies once to the whole sum after all items, so with doubleCoin set, an order
        // whose items total 14 returns 28. The progress calls above are made the same way whether
        // or not the flag is set.
        if (GameConstan.doubleCoin)
        {
            totalPrice *= 2;
        }
        // Nothing in this method credits the total anywhere; the caller receives it only as this
        // return value.
        return totalPrice;
    }
   
}
