/*
 * Dresses the oven pizza in the pizza restaurant's sprites and shows the toppings GameSetting
 * marks active. SetIdFood turns the visible toppings into a menu pizza number, using the same bit
 * code as PizzaOrder.toppingPizza.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The pizza in an oven.
public class PizzaCook : MonoBehaviour
{
    public Image pizza, sauce, mozarella, peppers, mushroom, pepperoni;

    // the pizza goes into the oven with the toppings put on the table
    void OnEnable()
    {
        pizza.sprite = FoodManager6.instance._pizza;
        sauce.sprite = FoodManager6.instance._sauce;
        mozarella.sprite = FoodManager6.instance._mozarella;
        peppers.sprite = FoodManager6.instance._peppers;
        mushroom.sprite = FoodManager6.instance._mushroom;
        pepperoni.sprite = FoodManager6.instance._pepperoni;
        sauce.gameObject.SetActive(GameSetting.ActiveSauce);
        mozarella.gameObject.SetActive(GameSetting.ActiveMorazella);
        peppers.gameObject.SetActive(GameSetting.ActivePeppers);
        mushroom.gameObject.SetActive(GameSetting.ActiveMushrooms);
        pepperoni.gameObject.SetActive(GameSetting.ActivePepperoni);
    }

    // the pizza's idFood (1..12), -1 for toppings no pizza on the menu has
    public int SetIdFood()
    {
        int topping = 0;
        if (sauce.gameObject.activeSelf) topping += 1;
        if (mozarella.gameObject.activeSelf) topping += 2;
        if (peppers.gameObject.activeSelf) topping += 4;
        if (mushroom.gameObject.activeSelf) topping += 8;
        if (pepperoni.gameObject.activeSelf) topping += 16;
        // The search starts at index 1, so the plain base (code 0) gives -1. Example: sauce and
        // mushroom give 1+8=9, which is index 6; mozarella and peppers give 6, which is in no
        // entry, so -1.
        return Array.IndexOf(PizzaOrder.toppingPizza, topping, 1);
    }

    /// <summary>
    /// Only hides the toppings; the sprites set in OnEnable stay.
    /// </summary>
    public void ResetOvenPizza()
    {
        sauce.gameObject.SetActive(false);
        mozarella.gameObject.SetActive(false);
        peppers.gameObject.SetActive(false);
        mushroom.gameObject.SetActive(false);
        pepperoni.gameObject.SetActive(false);
    }
}
