/*
 * Shows one cookie order: OnEnable hides the topping image, then Start uses idFood to pick the
 * cookie sprite from FoodManager9.instance and, for ids 5 and 6, a visible topping sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookieOrder : MonoBehaviour
{
	public int idFood;

	[SerializeField]
	private Image cookie;

	[SerializeField]
	private Image topping;

	private void OnEnable()
	{
		topping.gameObject.SetActive(value: false);
	}

	private void Start()
	{
		SetStatusCookie();
	}

	private void SetStatusCookie()
	{
		switch (idFood)
		{
		case 4:
			cookie.sprite = FoodManager9.instance.top_cookie;
			break;
		case 5:
			cookie.sprite = FoodManager9.instance.top_cookie;
			topping.sprite = FoodManager9.instance.top_chocolate;
			topping.gameObject.SetActive(value: true);
			break;
		case 6:
			cookie.sprite = FoodManager9.instance.top_cookie;
			topping.sprite = FoodManager9.instance.top_sprinkes;
			topping.gameObject.SetActive(value: true);
			break;
		// Ids outside 4–6 only log an error and leave both images unchanged.
		default:
			Debug.LogError("none case cookie " + idFood);
			break;
		}
	}
}
