/*
 * Holds static order counters and lists for the food screen, shared by every instance. Start and
 * ResetRandom both zero the per-type counters. ResetRandom also appends each entry of
 * listOrderFoodSave to listOrderFood without clearing it first, so two calls leave the saved
 * orders listed twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndexFood7 : MonoBehaviour
{
    public static List<int> listSubway, listDonut, listCoca, listSoup;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listFoodAll;
    /// <summary>
    /// The max counters are set elsewhere; neither Start nor ResetRandom touches them.
    /// </summary>
    public static int numSubway, numSubway1, numSubway2, numSubway3, numSubway4, numSubway5, numSubway6, numSubway7,
        maxSubway1, maxSubway2, maxSubway3, maxSubway4, maxSubway5, maxSubway6, maxSubway, maxSubway7
        , numDonut, maxDonut, numCoca, maxCoca, numSoup, maxSoup;
    public static IndexFood7 instance;
    public static bool isCall;
    // Use this for initialization
    void Start()
    {
        instance = this;
        numSubway = 0;
        numSubway1 = 0;
        numSubway2 = 0;
        numSubway3 = 0;
        numSubway4 = 0;
        numSubway5 = 0;
        numSubway6 = 0;
        numSubway7 = 0;
        numDonut = 0;
        numCoca = 0;
        numSoup = 0;
    }

    public static void ResetRandom()
    {
        numSubway = 0;
        numSubway1 = 0;
        numSubway2 = 0;
        numSubway3 = 0;
        numSubway4 = 0;
        numSubway5 = 0;
        numSubway6 = 0;
        numSubway7 = 0;
        numDonut = 0;
        numCoca = 0;
        numSoup = 0;
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
