/*
 * Shows one sandwich's layers and reports which ingredient combination is visible. Start copies
 * the sprites FoodManager7 loaded onto each layer, so FoodManager7.intance must already be set.
 * Other code then toggles the layers' active state; SetIdSubway turns that state into a recipe
 * number, and ResetImageSubway hides the fillings again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSW : MonoBehaviour {

    public int numSubway;
    public Image meat1, meat2, salad, tomato, cheese,topSW, subway;
    // Use this for initialization
    void Start () {
        meat1.sprite = FoodManager7.intance.meat;
        meat2.sprite = FoodManager7.intance.meat;
        salad.sprite = FoodManager7.intance.salad;
        cheese.sprite = FoodManager7.intance.cheese;
        tomato.sprite = FoodManager7.intance.tomato;
        subway.sprite = FoodManager7.intance.subway;
        topSW.sprite = FoodManager7.intance.topSW;
    }

	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Checks meat1, salad, tomato and cheese in fixed order, and meat must be visible for any
    /// match. Ids: 1 meat alone, 2 adds salad, 3 adds cheese, 4 salad and cheese, 5 tomato and
    /// cheese, 6 salad and tomato, 7 all four. Meat with only tomato, or any mix without meat,
    /// returns -1; meat2 is never checked.
    /// </summary>
    public int SetIdSubway()
    {
        if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf
            && tomato.gameObject.activeSelf && cheese.gameObject.activeSelf)
        {
            //tomato cheese salad meat
            return 7;
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf
            && tomato.gameObject.activeSelf && !cheese.gameObject.activeSelf)
        {
            //salad tomato meat
            return 6;
        }
        else if (meat1.gameObject.activeSelf && !salad.gameObject.activeSelf
            && tomato.gameObject.activeSelf && cheese.gameObject.activeSelf)
        {
            //tomato cheese  meat
            return 5;
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf
            && !tomato.gameObject.activeSelf && cheese.gameObject.activeSelf)
        {
            //cheese  salad meat
            return 4;
        }
        else if (meat1.gameObject.activeSelf && !salad.gameObject.activeSelf
            && !tomato.gameObject.activeSelf && cheese.gameObject.activeSelf)
        {
            //cheese meat
            return 3;
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf
            && !tomato.gameObject.activeSelf && !cheese.gameObject.activeSelf)
        {
            //salad meat
            return 2;
        }
        else if(meat1.gameObject.activeSelf && !salad.gameObject.activeSelf
            && !tomato.gameObject.activeSelf && !cheese.gameObject.activeSelf)
        {
            //meat only
            return 1;
        }
        return -1;
    } 
    /// <summary>
    /// Hides both meat layers and the three fillings; the subway and topSW layers are left
    /// unchanged.
    /// </summary>
    public void ResetImageSubway()
    {
        meat1.gameObject.SetActive(false); 
        meat2.gameObject.SetActive(false);
        salad.gameObject.SetActive(false);
        cheese.gameObject.SetActive(false);
        tomato.gameObject.SetActive(false);
    }
}
