/*
 * Holds static counters and order lists shared by every script in the cake shop. Start and
 * ResetRandom both zero the per-cake counts and the canolli and cream counts. ResetRandom also
 * appends each saved order entry onto listOrderFood, after whatever it already holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class IndexFood8 : MonoBehaviour {

    public static int[] ArrayNumCake = new int[13];
    public static List<int> listFoodAll;
    public static List<int> listOrderFood = new List<int>();
    public static List<int> listOrderFoodSave = new List<int>();
    public static int numCanolli, maxCanolli;
    public static int numCream, maxCream;
    public static int[] ArrayMaxCake = new int[13];
    public static IndexFood8 instance;
    public static bool isCall = false;
    void Start() {
        instance = this;
        for(int i=0;i<ArrayNumCake.Length;i++) {
            ArrayNumCake[i] = 0;
        }
        numCanolli = 0;
        numCream = 0;
    }
    public static void ResetRandom() {
        for(int i=0;i<ArrayNumCake.Length;i++) {
            ArrayNumCake[i] = 0;
        }
        numCanolli = 0;
        numCream = 0;
        for(int i=0;i<listOrderFoodSave.Count;i++) {
            listOrderFood.Add(listOrderFoodSave[i]);
        }
    }
}
