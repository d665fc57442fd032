/*
 * Holds one menu's shared order state: static order-id lists plus counters and caps for burgers,
 * hotdogs, cola and fried items, reached through the class or the instance set in Start. Start and
 * ResetRandom both zero the burger and cola counters. ResetRandom also copies the saved order
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listBurger, listHotdog, listCoca, listFried, listFoodAll;
    public static int numBurger, numBurger1, numBurger2, numBurger3, numBurger4, numBurger5;
    public static int maxBurger1, maxBurger2, maxBurger3, maxBurger4, maxBurger5;
    public static int maxBurger;
    public static int numHotdog, numHotdog1, numHotdog2;
    public static int maxHotdog1, maxHotdog2;
    public static int maxHotdog;
    public static int numCoca;
    public static int maxCoca;
    public static int numFried;
    public static int maxFried;
    public static IndexFood instance;
    public static bool isCall;
    // Use this for initialization
    void Start()
    {
        instance = this;

        numBurger = 0;
        numBurger1 = 0;
        numBurger2 = 0;
        numBurger3 = 0;
        numBurger4 = 0;
        numBurger5 = 0;

        numCoca = 0;
    }

    public void ResetRandom()
    {
        numBurger = 0;
        numBurger1 = 0;
        numBurger2 = 0;
        numBurger3 = 0;
        numBurger4 = 0;
        numBurger5 = 0;

        numCoca = 0;
        // Each id in listOrderFoodSave is appended to listOrderFood; ids already in listOrderFood
        // are kept, not cleared first.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
