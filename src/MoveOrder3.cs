using System;
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder3 : MonoBehaviour
{
	public Transform _target;

	public int idFood;

	private void OnEnable()
	{
	}

	private void Start()
	{
		if (idFood < 6)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManage2.instance.ListVanilla[idFood - 1];
		}
		else if (idFood < 11)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManage2.instance.ListChocolate[idFood - 6];
		}
		else if (idFood == 11)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManage2.instance.donutHole;
		}
		else if (idFood == 12)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManage2.instance.coffe1;
		}
		GameObject gameObject = new GameObject("Parent");
		gameObject.transform.SetParent(base.transform.parent);
		gameObject.transform.position = base.transform.position;
		base.transform.SetParent(gameObject.transform);
		base.gameObject.GetComponent<Canvas>().overrideSorting = true;
		base.gameObject.GetComponent<Canvas>().sortingOrder = 4;
		if (TutorialController.isTutorial)
		{
			gameObject.transform.SetSiblingIndex(0);
		}
		float num = 0.25f;
		LeanTween.move(base.gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), num).setUseEstimatedTime(true).setOnComplete((Action)delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
