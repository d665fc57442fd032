/*
 * Holds static per-item counters for a food set of 33 sushi entries, three soups and tea, each
 * with a matching max field, plus an order list and a saved copy of it. Start records the instance
 * and zeroes every counter, and ResetRandom zeroes them again and refills listOrderFood from
 * listOrderFoodSave. All of this state is static, so it is shared by every IndexFood4 component
 * and outlives any one of them. Other code reads and writes these fields directly rather than
 * through the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexFood4 : MonoBehaviour
{
    /// <summary>
    /// Not assigned anywhere in this class, so whatever uses it must create it first.
    /// </summary>
    public static List<int> listFoodAll;
    /// <summary>
    /// Current count per sushi entry, from numSushi through numSushi32. Start and ResetRandom each
    /// zero all of them one by one, so adding an entry means adding its reset line in both places.
    /// </summary>
    public static int numSushi;
    public static int numSushi1;
    public static int numSushi2;
    public static int numSushi3;
    public static int numSushi4;
    public static int numSushi5;
    public static int numSushi6;
    public static int numSushi7;
    public static int numSushi8;
    public static int numSushi9;
    public static int numSushi10;
    public static int numSushi11;
    public static int numSushi12;
    public static int numSushi13;
    public static int numSushi14;
    public static int numSushi15;
    public static int numSushi16;
    public static int numSushi17;
    public static int numSushi18;
    public static int numSushi19;
    public static int numSushi20;
    public static int numSushi21;
    public static int numSushi22;
    public static int numSushi23;
    public static int numSushi24;
    public static int numSushi25;
    public static int numSushi26;
    public static int numSushi27;
    public static int numSushi28;
    public static int numSushi29;
    public static int numSushi30;
    public static int numSushi31;
    public static int numSushi32;
    /// <summary>
    /// Caps paired by suffix with the numSushi counters. This class neither sets nor reads them,
    /// and resets leave them untouched.
    /// </summary>
    public static int maxSushi;
    public static int maxSushi1;
    public static int maxSushi2;
    public static int maxSushi3;
    public static int maxSushi4;
    public static int maxSushi5;
    public static int maxSushi6;
    public static int maxSushi7;
    public static int maxSushi8;
    public static int maxSushi9;
    public static int maxSushi10;
    public static int maxSushi11;
    public static int maxSushi12;
    public static int maxSushi13;
    public static int maxSushi14;
    public static int maxSushi15;
    public static int maxSushi16;
    public static int maxSushi17;
    public static int maxSushi18;
    public static int maxSushi19;
    public static int maxSushi20;
    public static int maxSushi21;
    public static int maxSushi22;
    public static int maxSushi23;
    public static int maxSushi24;
    public static int maxSushi25;
    public static int maxSushi26;
    public static int maxSushi27;
    public static int maxSushi28;
    public static int maxSushi29;
    public static int maxSushi30;
    public static int maxSushi31;
    public static int maxSushi32;

    public static int numSoup;
    public static int numSoup1;
    public static int numSoup2;
    public static int maxSoup;
    public static int maxSoup1;
    public static int maxSoup2;

    public static int numTea;
    public static int maxTea;
    /// <summary>
    /// Set in Start to the component that started most recently, and null until any Start has run.
    /// </summary>
    public static IndexFood4 instance;

    /// <summary>
    /// listOrderFood is the working order list and listOrderFoodSave is the copy ResetRandom
    /// restores from. Both are created once with the class and never replaced, so refilling happens
    /// in place.
    /// </summary>
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static bool isCall = false;

    /// <summary>
    /// Runs once before this component's first frame. It only zeroes counters and leaves the lists
    /// and max values as they are.
    /// </summary>
    private void Start()
    {
        instance = this;
        numSushi = 0;
        numSushi1 = 0;
        numSushi2 = 0;
        numSushi3 = 0;
        numSushi4 = 0;
        numSushi5 = 0;
        numSushi6 = 0;
        numSushi7 = 0;
        numSushi8 = 0;
        numSushi9 = 0;
        numSushi10 = 0;
        numSushi11 = 0;
        numSushi12 = 0;
        numSushi13 = 0;
        numSushi14 = 0;
        numSushi15 = 0;
        numSushi16 = 0;
        numSushi17 = 0;
        numSushi18 = 0;
        numSushi19 = 0;
        numSushi20 = 0;
        numSushi21 = 0;
        numSushi22 = 0;
        numSushi23 = 0;
        numSushi24 = 0;
        numSushi25 = 0;
        numSushi26 = 0;
        numSushi27 = 0;
        numSushi28 = 0;
        numSushi29 = 0;
        numSushi30 = 0;
        numSushi31 = 0;
        numSushi32 = 0;

        numSoup = 0;
        numSoup1 = 0;
        numSoup2 = 0;

        numTea = 0;
    }

    /// <summary>
    /// An instance method, so callers reach it through IndexFood4.instance, which must already be
    /// set by Start.
    /// </summary>
    public void ResetRandom()
    {
        numSushi = 0;
        numSushi1 = 0;
        numSushi2 = 0;
        numSushi3 = 0;
        numSushi4 = 0;
        numSushi5 = 0;
        numSushi6 = 0;
        numSushi7 = 0;
        numSushi8 = 0;
        numSushi9 = 0;
        numSushi10 = 0;
        numSushi11 = 0;
        numSushi12 = 0;
        numSushi13 = 0;
        numSushi14 = 0;
        numSushi15 = 0;
        numSushi16 = 0;
        numSushi17 = 0;
        numSushi18 = 0;
        numSushi19 = 0;
        numSushi20 = 0;
        numSushi21 = 0;
        numSushi22 = 0;
        numSushi23 = 0;
        numSushi24 = 0;
        numSushi25 = 0;
        numSushi26 = 0;
        numSushi27 = 0;
        numSushi28 = 0;
        numSushi29 = 0;
        numSushi30 = 0;
        numSushi31 = 0;
        numSushi32 = 0;

        numSoup = 0;
        numSoup1 = 0;
        numSoup2 = 0;

        numTea = 0;


        // Appends the saved entries in their saved order without clearing listOrderFood first, so
        // anything still in it stays ahead of the copies. For example, a saved [3, 7] with a
        // current [5] gives [5, 3, 7].
        for (int i = 0;i<listOrderFoodSave.Count;i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }


}
