/*
 * Lets a dish be decorated by button clicks: each icing method puts its sprite from
 * FoodManager8.intance on topping1 and shows it, and each topping method does the same on
 * topping2, so a later click of the same kind replaces the earlier choice. RefreshDish hides both
 * layers and the dish itself, readying it for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

public class CakeDish : MonoBehaviour {
    public int numCake;

    public Image main;
    public Image topping1;
    public Image topping2;

	void Start () {
        
	}
    public void ClickPink()
    {
        topping1.sprite = FoodManager8.intance.pinkIcing;
        topping1.gameObject.SetActive(true);
    }
    public void ClickWhite()
    {
        topping1.sprite = FoodManager8.intance.whiteIcing;
        topping1.gameObject.SetActive(true);
    }
    public void ClickChocolateIcing()
    {
        topping1.sprite = FoodManager8.intance.chocolateIcing;
        topping1.gameObject.SetActive(true);
    }
    public void ClickStrawberry()
    {
        topping2.sprite = FoodManager8.intance.strawberryTopping;
        topping2.gameObject.SetActive(true);
    }
    public void ClickChocolateFlake()
    {
        topping2.sprite = FoodManager8.intance.chocolateFlake;
        topping2.gameObject.SetActive(true);
    }
    public void ClickBlueburry()
    {
        topping2.sprite = FoodManager8.intance.blueburryTopping;
        topping2.gameObject.SetActive(true);
    }
    /// <summary>
    /// Only hides the layers; their sprites stay until the next click overwrites them.
    /// </summary>
    public void RefreshDish()
    {
        topping1.gameObject.SetActive(false);
        topping2.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
	void Update () {
	    
	}
}
