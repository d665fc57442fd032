/*
 * Flies an item image to a point just left of _target, then destroys it. At Start it swaps in the
 * beer sprite for id 7, wraps itself in a new empty "Parent" object at its own position, and
 * raises its canvas sorting so it draws above its neighbours.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MoveOrder9 : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void Start()
	{
		if (this.idFood == 7)
		{
			base.gameObject.GetComponent<Image>().sprite = FoodManager9.instance.beer;
		}
		GameObject parent = new GameObject("Parent");
		parent.transform.SetParent(base.transform.parent);
		parent.transform.position = base.transform.position;
		base.transform.SetParent(parent.transform);
		base.gameObject.GetComponent<Canvas>().overrideSorting = true;
		base.gameObject.GetComponent<Canvas>().sortingOrder = 4;
		float time = 0.25f;
		// The 0.25 s LeanTween move uses estimated time, so it still runs while the game's time
		// scale is zero.
		LeanTween.move(base.gameObject, this._target.transform.position + new Vector3(-0.15f, 0f, 0f), time).setUseEstimatedTime(true).setOnComplete(delegate()
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	public Transform _target;

	public int idFood;
}
