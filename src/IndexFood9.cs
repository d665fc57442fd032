/*
 * Holds static per-round counters for waffles, cookies and beer, plus food order lists, all shared
 * across the scene. Start and ResetRandom zero the counters; ResetRandom also appends the saved
 * orders back onto listOrderFood.
 */
using System.Collections.Generic;
using UnityEngine;
public class IndexFood9 : MonoBehaviour
{
	private void Start()
	{
		IndexFood9.instance = this;
		for (int i = 0; i < IndexFood9.ArrayNumWaffle.Length; i++)
		{
			IndexFood9.ArrayNumWaffle[i] = 0;
		}
		for (int j = 0; j < IndexFood9.ArrayNumCookie.Length; j++)
		{
			IndexFood9.ArrayNumCookie[j] = 0;
		}
		IndexFood9.numBeer = 0;
	}

	public static void ResetRandom()
	{
		IndexFood9.numBeer = 0;
		for (int i = 0; i < IndexFood9.ArrayNumWaffle.Length; i++)
		{
			IndexFood9.ArrayNumWaffle[i] = 0;
		}
		for (int j = 0; j < IndexFood9.ArrayNumCookie.Length; j++)
		{
			IndexFood9.ArrayNumCookie[j] = 0;
		}
		for (int k = 0; k < IndexFood9.listOrderFoodSave.Count; k++)
		{
			// Appends without clearing first, so entries already in listOrderFood stay.
			IndexFood9.listOrderFood.Add(IndexFood9.listOrderFoodSave[k]);
		}
	}

	/// <summary>
	/// Each counter array has four slots; the Max arrays are not reset here.
	/// </summary>
	public static int[] ArrayNumWaffle = new int[4];

	public static int[] ArrayMaxWaffle = new int[4];

	public static int[] ArrayNumCookie = new int[4];

	public static int[] ArrayMaxCookie = new int[4];

	public static List<int> listFoodAll;

	public static List<int> listOrderFood = new List<int>();

	public static List<int> listOrderFoodSave = new List<int>();

	public static int numBeer;

	public static int maxBeer;

	public static IndexFood9 instance;

	public static bool isCall;
}
