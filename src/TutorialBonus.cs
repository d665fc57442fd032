/*
 * Runs a step-based tutorial that points the player at one bonus level on the map. SetStep stores
 * the step in static state and shows the matching panel through ActiveStep. Step 1 lifts the bonus
 * level above the rest of the UI and attaches a hand pointer. Step 2 lowers the level again and
 * hides the hand, so it relies on step 1 having set lvBonus and handBonus. While active, Update
 * hides the starter pack and map tutorial every frame. FinishTutorialBonus saves completion and
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBonus : MonoBehaviour
{
	public const string keyTutorialBonus = "keyTutorialBonus";
	public static TutorialBonus intance;
	GameObject scrollRectMap;
	public static bool  isTutorialBonus = false;
	public GameObject[] Tutorial;
	public static int currentStep = 0;

	public DragSelectLevel dragSelect;
	GameObject lvBonus;
	GameObject handBonus;

	
	void Start()
	{
		intance = this;
		scrollRectMap = GameObject.Find("Canvas/Map");
		LoadData.fromUgrade = false;
	}
	
	
	
	
	
	public void SetStep(int step)
	{
		currentStep = step;
		isTutorialBonus=true;
		switch (step)
		{
			case 0:
				ActiveStep(0);
				break;
			case 1:
				ActiveStep(1);
				// Level numbers are one-based, so levelBonusTutorial 3 picks Drag_Level[2].
				lvBonus = LoadData.instance.Drag_Level[LoadData.instance.levelBonusTutorial - 1].gameObject;
				// An overriding Canvas at order 6 draws the level above its siblings, and the
				// GraphicRaycaster lets it still receive clicks.
				lvBonus.AddComponent<Canvas>();
				lvBonus.AddComponent<GraphicRaycaster>();
				lvBonus.GetComponent<GraphicRaycaster>().ignoreReversedGraphics = true;
				lvBonus.GetComponent<Canvas>().overrideSorting = true;
				lvBonus.GetComponent<Canvas>().sortingOrder = 6;
				// The gem's canvas is set to 7 so it stays one layer above its level at 6.
				lvBonus.transform.Find("Bonuslv/BonusGem").gameObject.GetComponent<Canvas>().sortingOrder = 7;

				handBonus = Instantiate(Resources.Load("Prefab/Tutorial/handBonus"), Vector3.one, Quaternion.identity) as GameObject;
				handBonus.transform.parent = lvBonus.transform;
				handBonus.name = "handBonus";
				handBonus.transform.localScale = Vector3.one;
				handBonus.transform.localPosition = new Vector3(0, 15, 0);
				handBonus.SetActive(true);
				break;

			case 2:
				ActiveStep(2);
				// Drops back to 1 and 2, which keeps the gem one layer above its level.
				lvBonus.GetComponent<Canvas>().sortingOrder = 1;
				lvBonus.transform.Find("Bonuslv/BonusGem").gameObject.GetComponent<Canvas>().sortingOrder = 2;
				handBonus.SetActive(false);
				break;

			case 3:
				ActiveStep(3);
				break;
		}


	}

	public void ActiveStep(int number)
	{
		// The number must be a valid index into Tutorial, because the other panels are hidden only
		// after this call succeeds.
		Tutorial [number].SetActive (true);
		for (int i = 0; i < Tutorial.Length; i++) {
			if (i != number) {
				Tutorial [i].SetActive (false);		
			}
		}
	}

	public void FinishTutorialBonus()
	{
		PlayerPrefs.SetInt(keyTutorialBonus, 1);
		isTutorialBonus = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (StarterPackControler.intance)
		{
			StarterPackControler.intance.gameObject.SetActive(false);
		}

        if (TutorialMap.instance)
        {
            TutorialMap.instance.gameObject.SetActive(false);
        }
	}
}
