/*
 * Holds the static order state for the vanilla, chocolate, coffee and hole menu. The vanilla and
 * chocolate counters and caps are six-slot arrays rather than separate fields. Start and
 * ResetRandom zero both count arrays and the hole and coffee counters. ResetRandom then appends
 * the saved order ids back onto listOrderFood.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood3 : MonoBehaviour
{
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static List<int> listFoodAll;
    public static int[]  ArrayNumVanilla = new int[6];
    public static int[] ArrayMaxVanilla = new int[6];
    public static int[] ArrayNumChocolate = new int[6];
    public static int[] ArrayMaxChocolate = new int[6];
    public static int numCoffe;
    public static int maxCoffe;
    public static int numHole;
    public static int maxHole;
    public static IndexFood3 instance;
    public static bool isCall;

    void Start()
    {
        instance = this;

        // One loop bounded by ArrayNumVanilla zeroes both count arrays, which relies on both being
        // created with length 6.
        for (int i = 0; i < ArrayNumVanilla.Length; i++)
        {
            ArrayNumVanilla[i] = 0;
            ArrayNumChocolate[i] = 0;
        }
        numHole = 0;
        numCoffe = 0;
    }

    public void ResetRandom()
    {
        for (int i = 0; i < ArrayNumVanilla.Length; i++)
        {
            ArrayNumVanilla[i] = 0;
            ArrayNumChocolate[i] = 0;
        }
        numHole = 0;
        numCoffe = 0;
        for (int i = 0; i < listOrderFoodSave.Count; i++)
        {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
