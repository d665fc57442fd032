/*
 * On start, hides all Dish_Hotdog_Num taco locks when FoodID2 > 0, and the first Dish_Bugger_Num -
 * 1 burrito locks.
 */
using UnityEngine;

public class ItemLockDish : MonoBehaviour {

    public GameObject[] itemLockBurrito, itemLockTaco;
	// Use this for initialization
	void Start () {
        if (GameSetting.FoodID2 > 0)
        {
			for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
				itemLockTaco [i].SetActive (false);
			}
        }

        for (int i = 0; i < GameSetting.Dish_Bugger_Num - 1; i++)
        {
            itemLockBurrito[i].SetActive(false);
        }
    }
}
