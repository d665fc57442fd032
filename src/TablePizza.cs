/*
 * Holds the pizza and topping images for one table. Topping sprites are loaded from FoodManager6
 * at start, and a reset hides every piece.
 */
using UnityEngine;
using UnityEngine.UI;

public class TablePizza : MonoBehaviour
{
    public GameObject Pizza, Sauce, Peppers, Pepperoni, Mozarella, Mushrooms;

    /// <summary>
    /// FoodManager6.instance must already exist when this runs. The sprites are set once and kept
    /// across resets.
    /// </summary>
    void Start()
    {
        Sauce.GetComponent<Image>().sprite = FoodManager6.instance._sauce;
        Pepperoni.GetComponent<Image>().sprite = FoodManager6.instance._pepperoni;
        Mozarella.GetComponent<Image>().sprite = FoodManager6.instance._mozarella;
        Mushrooms.GetComponent<Image>().sprite = FoodManager6.instance._mushroom;
        Peppers.GetComponent<Image>().sprite = FoodManager6.instance._peppers;
    }

    public void ResetTable()
    {
        Pizza.SetActive(false);
        Sauce.SetActive(false);
        Peppers.SetActive(false);
        Pepperoni.SetActive(false);
        Mozarella.SetActive(false);
        Mushrooms.SetActive(false);
    }

    void Update()
    {
       
    }
}
