using UnityEngine;
using UnityEngine.UI;

// A pizza on a dish, or flying to the customer.
public class PizzaOrder : MonoBehaviour
{
    // toppings of pizza 1..12 (sauce 1, mozarella 2, peppers 4, mushroom 8, pepperoni 16), as DragOrderFood6 prices them
    public static readonly int[] toppingPizza = { 0, 1, 2, 3, 5, 7, 9, 11, 15, 19, 23, 27, 31 };

    public int numPizza;
    public Image sauce, mozarella, peppers, mushroom, pepperoni;

    void Start()
    {
        gameObject.GetComponent<Image>().sprite = FoodManager6.instance._pizzaDone;
        sauce.sprite = FoodManager6.instance._sauce;
        mozarella.sprite = FoodManager6.instance._mozarella;
        peppers.sprite = FoodManager6.instance._peppers;
        mushroom.sprite = FoodManager6.instance._mushroom;
        pepperoni.sprite = FoodManager6.instance._pepperoni;
        SetImagePizza();
    }

    public void SetImagePizza()
    {
        int topping = numPizza < 0 ? 0 : toppingPizza[numPizza];   // -1: toppings no menu pizza has (PizzaCook)
        sauce.gameObject.SetActive((topping & 1) != 0);
        mozarella.gameObject.SetActive((topping & 2) != 0);
        peppers.gameObject.SetActive((topping & 4) != 0);
        mushroom.gameObject.SetActive((topping & 8) != 0);
        pepperoni.gameObject.SetActive((topping & 16) != 0);
    }

    public void ResetDishPizza()
    {
        numPizza = 0;
        SetImagePizza();
    }
}
