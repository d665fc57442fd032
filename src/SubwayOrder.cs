/*
 * Builds a sandwich order icon from sprites held by the shared FoodManager7.intance object, then
 * shows the ingredient layers that numSubway selects. Start must fill the sprites before
 * SetImageSubway reveals any layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubwayOrder : MonoBehaviour
{
    /// <summary>
    /// Recipe number from 1 to 7; for example, 5 shows both meats, cheese and tomato.
    /// </summary>
    public int numSubway;
    public Image meat1, meat2, salad, tomato, cheese, topSW, subway;
    // Start is called before the first frame update
    void Start()
    {
		meat1.sprite = FoodManager7.intance.meat;
		meat2.sprite = FoodManager7.intance.meat;
		salad.sprite = FoodManager7.intance.salad;
		cheese.sprite = FoodManager7.intance.cheese;
		tomato.sprite = FoodManager7.intance.tomato;
		subway.sprite = FoodManager7.intance.subway;
		topSW.sprite = FoodManager7.intance.topSW;
		// Needs an Image component on this same GameObject, which gets the plate sprite.
		gameObject.GetComponent<Image>().sprite = FoodManager7.intance.dishSubway;
		SetImageSubway();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	/// <summary>
	/// Only switches layers on, so calling it again with another numSubway leaves earlier layers
	/// visible.
	/// </summary>
	public void SetImageSubway()
	{
		switch (numSubway)
		{
			case 1:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				break;
			case 2:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				salad.gameObject.SetActive(true);
				break;
			case 3:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				cheese.gameObject.SetActive(true);
				break;
			case 4:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				cheese.gameObject.SetActive(true);
				salad.gameObject.SetActive(true);
				break;
			case 5:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				cheese.gameObject.SetActive(true);
				tomato.gameObject.SetActive(true);
				break;
			case 6:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				salad.gameObject.SetActive(true);
				tomato.gameObject.SetActive(true);
				break;
			case 7:
				meat1.gameObject.SetActive(true);
				meat2.gameObject.SetActive(true);
				salad.gameObject.SetActive(true);
				cheese.gameObject.SetActive(true);
				tomato.gameObject.SetActive(true);
				break;
			// Any other value, including 0, changes nothing.
			default:
				break;
		}
	}

	
}
