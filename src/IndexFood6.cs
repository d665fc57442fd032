/*
 * Keeps static counters and caps for a menu of thirteen pizza entries, coca and chicken, plus an
 * order list and a saved copy used to rebuild it. Start records the instance and zeroes the
 * counters. The static ResetRandom zeroes them again and appends the saved order back into
 * listOrderFood.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexFood6 : MonoBehaviour
{
    /// <summary>
    /// Unlike the two order lists below, these lists are not created in this class.
    /// </summary>
    public static List<int> listPizza;
    public static List<int> listCoca;
    public static List<int> listChicken;
    public static List<int> listFoodAll;

    public static int numPizza;
    public static int numPizza1;
    public static int numPizza2;
    public static int numPizza3;
    public static int numPizza4;
    public static int numPizza5;
    public static int numPizza6;

    /// <summary>
    /// Caps are declared here but never set or reset in this class.
    /// </summary>
    public static int maxPizza1;
    public static int maxPizza2;
    public static int maxPizza3;
    public static int maxPizza4;
    public static int maxPizza;
    public static int maxPizza5;
    public static int maxPizza6;

    public static int numPizza7;
    public static int numPizza8;
    public static int numPizza9;
    public static int numPizza10;
    public static int numPizza11;
    public static int numPizza12;

    public static int maxPizza7;
    public static int maxPizza8;
    public static int maxPizza9;
    public static int maxPizza10;
    public static int maxPizza11;
    public static int maxPizza12;

    public static int numCoca;
    public static int maxCoca;

    public static int numChicken;
    public static int maxChicken;

    public static IndexFood6 instance;

    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();

    public static bool isCall= false;

    private void Start()
    {
        instance = this;
        numPizza = 0;
        numPizza1 = 0;
        numPizza2 = 0;
        numPizza3 = 0;
        numPizza4 = 0;
        numPizza5 = 0;
        numPizza6 = 0;
        numPizza7 = 0;
        numPizza8 = 0;
        numPizza9 = 0;
        numPizza10 = 0;
        numPizza11 = 0;
        numPizza12 = 0;
        numCoca = 0;
        numChicken = 0;
    }

    /// <summary>
    /// Static, unlike the sushi set's version, so it can be called before Start has set instance.
    /// </summary>
    public static void ResetRandom()
    {
        numPizza = 0;
        numPizza1 = 0;
        numPizza2 = 0;
        numPizza3 = 0;
        numPizza4 = 0;
        numPizza5 = 0;
        numPizza6 = 0;
        numPizza7 = 0;
        numPizza8 = 0;
        numPizza9 = 0;
        numPizza10 = 0;
        numPizza11 = 0;
        numPizza12 = 0;
        numCoca = 0;
        numChicken = 0;

        // Existing entries in listOrderFood are kept, and the saved ones follow them in their
        // saved order.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
