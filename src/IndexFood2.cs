/*
 * Stores the static order state for the burrito, taco, cola and guacamole menu, shared across
 * classes. Start and ResetRandom zero the three burrito counters, the eight taco counters, cola
 * and guacamole. Neither method touches the burger, hotdog and fried lists declared here.
 * ResetRandom also restores listOrderFood from listOrderFoodSave.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood2 : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listBurger, listHotdog, listCoca, listFried, listFoodAll;
    public static int numBurrito, numBurrito1, numBurrito2;
    public static int maxBurrito1, maxBurrito2;
    public static int maxBurrito;
    public static int numTaco, numTaco1, numTaco2, numTaco3, numTaco4, numTaco5, numTaco6, numTaco7;
    public static int maxTaco1, maxTaco2, maxTaco3, maxTaco4, maxTaco5, maxTaco6, maxTaco7;
    public static int maxTaco;
    public static int numCoca;
    public static int maxCoca;
    public static int numGuacamol;
    public static int maxGuacamol;
    public static IndexFood2 instance;
    public static bool isCall;
    // Use this for initialization
    void Start()
    {
        instance = this;

        numBurrito = 0;
        numBurrito1 = 0;
        numBurrito2 = 0;

        numTaco = 0;
        numTaco1 = 0;
        numTaco2 = 0;
        numTaco3 = 0;
        numTaco4 = 0;
        numTaco5 = 0;
        numTaco6 = 0;
        numTaco7 = 0;

        numCoca = 0;
        numGuacamol = 0;
    }

    public void ResetRandom()
    {
        numBurrito = 0;
        numBurrito1 = 0;
        numBurrito2 = 0;

        numTaco = 0;
        numTaco1 = 0;
        numTaco2 = 0;
        numTaco3 = 0;
        numTaco4 = 0;
        numTaco5 = 0;
        numTaco6 = 0;
        numTaco7 = 0;

        numCoca = 0;
        numGuacamol = 0;
        // Saved ids are appended in order, so any ids still in listOrderFood stay ahead of the
        // restored ones.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
