/*
 * Plays a one-time unlock highlight on an ingredient button. Start compares the level's ingredient
 * slots (GameSetting.FoodID1 and FoodID2) with the FoodID of the DragButton4 on the same object.
 * The first time a match finds its PlayerPrefs key missing, it writes the key and starts
 * AnimationStart. That coroutine waits, pulses the button up and back, and then attaches a star
 * prefab to it.
 */
using System.Collections;
using UnityEngine;

public class AnimationNewMaterial4 : MonoBehaviour
{
	private void Start()
	{
		DragButton4 component = base.gameObject.GetComponent<DragButton4>();
		switch (GameSetting.FoodID1)
		{
		// A case fires only when the slot value and this button's FoodID both match. Every case
		// names a different FoodID, so one button starts at most one coroutine.
		case 3:
			if (component.FoodID == DragButton4.Function.Salmon && !PlayerPrefs.HasKey("OpenSalmon"))
			{
				// The key is saved before the delayed animation runs, so leaving the scene during
				// the 5.5-second wait still counts as shown.
				PlayerPrefs.SetInt("OpenSalmon", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		case 4:
			if (component.FoodID == DragButton4.Function.Ginger && !PlayerPrefs.HasKey("OpenGinger"))
			{
				PlayerPrefs.SetInt("OpenGinger", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		case 5:
			if (component.FoodID == DragButton4.Function.Avocado && !PlayerPrefs.HasKey("OpenAvocado"))
			{
				PlayerPrefs.SetInt("OpenAvocado", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		case 6:
			if (component.FoodID == DragButton4.Function.Seaweed && !PlayerPrefs.HasKey("OpenSeaweed"))
			{
				PlayerPrefs.SetInt("OpenSeaweed", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		}
		switch (GameSetting.FoodID2)
		{
		case 1:
			if (component.FoodID == DragButton4.Function.PanSoup && !PlayerPrefs.HasKey("OpenSoup"))
			{
				PlayerPrefs.SetInt("OpenSoup", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		case 2:
			if (component.FoodID == DragButton4.Function.Onion && !PlayerPrefs.HasKey("OpenOnion"))
			{
				PlayerPrefs.SetInt("OpenOnion", 1);
				StartCoroutine(AnimationStart());
			}
			break;
		}
	}

	private IEnumerator AnimationStart()
	{
		yield return new WaitForSeconds(5.5f);
		// Only this scale-up runs on LeanTween's estimated real time; the scale back to 1 uses the
		// default timing.
		LeanTween.scale(base.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(b: true).setEase(LeanTweenType.easeInBack)
			.setOnComplete((System.Action)delegate
			{
				LeanTween.scale(base.gameObject, Vector3.one, 0.3f).setOnComplete((System.Action)delegate
				{
					GameObject obj = Object.Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
					obj.transform.parent = base.transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					obj.SetActive(value: true);
				});
			});
	}
}
