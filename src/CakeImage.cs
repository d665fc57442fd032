/*
 * Draws a fixed cake combination once, when Start runs: main always gets cakeMain, and numCake
 * picks the icing for topping1 and the topping for topping2 from FoodManager8.intance. Cases 10 to
 * 12 are icing only and hide topping2; any value outside 1 to 12 leaves both topping images as
 * they were. Changing numCake after Start has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CakeImage : MonoBehaviour {
    /// <summary>
    /// Selects the combination; for example 3 gives chocolate icing with strawberry, and 8 gives
    /// chocolate icing with blueberry.
    /// </summary>
    public int numCake;

    public Image main;
    public Image topping1;
    public Image topping2;

	void Start () {
        main.sprite = FoodManager8.intance.cakeMain;

	    switch (numCake)
	    {
            // Cases 1 to 6 pair each icing (pink, chocolate, white) with strawberry and then with
            // chocolate flake; cases 7 to 9 pair the same three icings with blueberry.
            case 1:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping;
                break;
            case 2:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake;
                break;
            case 3:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping; 
                break;
            case 4:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake; 
                break;
            case 5:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping; 
                break;
            case 6:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake;
                break;
            case 7:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            case 8:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            case 9:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            // topping2 keeps whatever sprite it had but is deactivated, so only the icing shows.
            case 10:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.gameObject.SetActive(false);
                break;
            case 11:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.gameObject.SetActive(false);
                break;
            case 12:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.gameObject.SetActive(false);
                break;
            default:break;
	    }
	}
}
