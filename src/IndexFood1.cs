/*
 * Keeps the static order state for the fish, shrimp, cola and soup menu: counters, caps and
 * order-id lists shared across classes. Start zeroes every counter and stores the instance.
 * ResetRandom zeroes the same counters and refills the order list from the saved copy. Because it
 * is static here, it can be called before any instance exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood1 : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listFish, listShrimp, listCoca, listSoup, listFoodAll;
    public static int numFish, numFish1, numFish2, numFish3, numFish4;
    public static int maxFish1, maxFish2, maxFish3, maxFish4;
    public static int maxFish;
    public static int numShrimp, numShrimp1, numShrimp2, numShrimp3, numShrimp4;
    public static int maxShrimp, maxShrimp1, maxShrimp2, maxShrimp3, maxShrimp4;
    public static int  numCoca;
    public static int maxCoca;
    public static int numSoup;
    public static int maxSoup;
    public static IndexFood1 instance;
    public static bool isCall;
    // Use this for initialization
    void Start()
    {
        instance = this;

        numFish = 0;
        numFish1 = 0;
        numFish2 = 0;
        numFish3 = 0;
        numFish4 = 0;

        numShrimp = 0;
        numShrimp1 = 0;
        numShrimp2 = 0;
        numShrimp3 = 0;
        numShrimp4 = 0;

        numCoca = 0;
        numSoup = 0;
    }

    public static void ResetRandom()
    {
        numFish = 0;
        numFish1 = 0;
        numFish2 = 0;
        numFish3 = 0;
        numFish4 = 0;

        numShrimp = 0;
        numShrimp1 = 0;
        numShrimp2 = 0;
        numShrimp3 = 0;
        numShrimp4 = 0;

        numCoca = 0;
        numSoup = 0;



        // The saved list is appended rather than copied over, so a list holding three ids plus a
        // saved list of two ends with five.
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
