/*
 * Flies one ordered item to a target and then removes it. Its sprite is chosen from
 * FoodManage2.instance by idFood.
 */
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
		// idFood 1 to 5 maps to ListVanilla[0 to 4], 6 to 10 maps to ListChocolate[0 to 4], 11 is
		// the donut hole and 12 is coffee. For example, 7 reads ListChocolate[1].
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
		// A new "Parent" object takes the item's place in the hierarchy and position, and the
		// item's own Canvas is set to draw at order 4 above its siblings.
		GameObject parent = new GameObject("Parent");
		parent.transform.SetParent(base.transform.parent);
		parent.transform.position = base.transform.position;
		base.transform.SetParent(parent.transform);
		base.gameObject.GetComponent<Canvas>().overrideSorting = true;
		base.gameObject.GetComponent<Canvas>().sortingOrder = 4;
		if (TutorialController.isTutorial)
		{
			parent.transform.SetSiblingIndex(0);
		}
		float time = 0.25f;
		// Moves for 0.25 s to 0.15 units left of the target, ignoring time scale, and then
		// destroys the item; the "Parent" wrapper is not destroyed here.
		LeanTween.move(base.gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), time).setUseEstimatedTime(true).setOnComplete((Action)delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
