/*
 * Runs a step-based tutorial by showing one panel from the Tutorial array at a time and keeping
 * progress in static fields. Start registers the static instance and picks the opening step from
 * the level number and the level's ingredient slots. If no tutorial applies, it deactivates
 * itself. Other code then advances with SetStep and ends with FinishTutorial. Completion is stored
 * as one PlayerPrefs key per tutorial, which HasTutorial reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRes3 : MonoBehaviour
{
	public static TutorialRes3 instance;

	public GameObject[] Tutorial;

	public static int CurrentStep;

	public static bool isTutorial;

	public GameObject handB1;

	[SerializeField]
	private GameObject starAnim;

	private void OnEnable()
	{
		LocalizationText.GetLanguage();
	}

	private void Start()
	{
		instance = this;
		// Only the first matching branch runs, so a level that qualifies for several tutorials
		// starts just the earliest one listed.
		if (TutorialController.HasTutorial("TutorialDay1Res3") && GameSetting.Num_Levels == 71)
		{
			isTutorial = true;
			SetStep(0);
		}
		else if (GameSetting.FoodID1 == 2 && HasTutorial("TutorialSugar"))
		{
			isTutorial = true;
			CurrentStep = 11;
			SetStep(11);
		}
		else if (GameSetting.FoodID1 == 3 && HasTutorial("TutorialJelly"))
		{
			isTutorial = true;
			CurrentStep = 12;
			SetStep(12);
		}
		else if (GameSetting.FoodID1 == 4 && HasTutorial("TutorialSwirl"))
		{
			isTutorial = true;
			CurrentStep = 13;
			SetStep(13);
		}
		else if (GameSetting.FoodID2 == 1 && HasTutorial("TutorialChocolateDonut"))
		{
			isTutorial = true;
			CurrentStep = 14;
			SetStep(14);
		}
		else if (GameSetting.FoodID3 == 1 && HasTutorial("TutorialDonutHole"))
		{
			isTutorial = true;
			CurrentStep = 15;
			SetStep(15);
		}
		else
		{
			isTutorial = false;
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// CurrentStep is set even for step numbers with no case, and those change nothing else. Steps
	/// 2, 6 and 7 adjust the panel already on screen (arrow, bubble text, DragButton2 fields)
	/// instead of switching panels. The other steps pass the step to ActiveTutorial as the array
	/// index, so step 17 needs at least 18 entries.
	/// </summary>
	public void SetStep(int step)
	{
		CurrentStep = step;
		switch (step)
		{
		case 0:
			CurrentStep = 0;
			ActiveTutorial(step);
			break;
		case 1:
			CurrentStep = 1;
			ActiveTutorial(step);
			break;
		case 2:
			CurrentStep = 2;
			Tutorial[1].transform.Find("hand/Arrow").gameObject.SetActive(value: true);
			Tutorial[1].transform.Find("hand").gameObject.GetComponent<DragButton2>().enabled = true;
			break;
		case 3:
			CurrentStep = 3;
			ActiveTutorial(step);
			break;
		case 4:
			CurrentStep = 4;
			ActiveTutorial(step);
			break;
		case 5:
			CurrentStep = 5;
			ActiveTutorial(step);
			break;
		case 6:
			CurrentStep = 6;
			Tutorial[5].transform.Find("Image/bubble/Text").gameObject.SetActive(value: false);
			Tutorial[5].transform.Find("Image/bubble/Text2").gameObject.SetActive(value: true);
			Tutorial[5].transform.Find("hand/Arrow").gameObject.SetActive(value: false);
			break;
		case 7:
			CurrentStep = 7;
			Tutorial[5].transform.Find("Image/bubble/Text").gameObject.SetActive(value: false);
			Tutorial[5].transform.Find("Image/bubble/Text2").gameObject.SetActive(value: false);
			Tutorial[5].transform.Find("Image/bubble/Text3").gameObject.SetActive(value: true);
			Tutorial[5].transform.Find("hand").GetComponent<DragButton2>().SucsageComplete = true;
			Tutorial[5].transform.Find("hand/Arrow").gameObject.SetActive(value: true);
			break;
		case 8:
			CurrentStep = 8;
			ActiveTutorial(step);
			break;
		case 9:
			CurrentStep = 9;
			ActiveTutorial(step);
			break;
		case 10:
			CurrentStep = 10;
			ActiveTutorial(step);
			break;
		case 11:
			CurrentStep = 11;
			ActiveTutorial(step);
			break;
		case 12:
			CurrentStep = 12;
			ActiveTutorial(step);
			break;
		case 13:
			CurrentStep = 13;
			ActiveTutorial(step);
			break;
		case 14:
			CurrentStep = 14;
			ActiveTutorial(step);
			break;
		case 15:
			CurrentStep = 15;
			ActiveTutorial(step);
			break;
		case 16:
			CurrentStep = 16;
			ActiveTutorial(step);
			break;
		case 17:
			CurrentStep = 17;
			ActiveTutorial(step);
			break;
		}
	}

	/// <summary>
	/// The chosen panel is activated first and every other entry is then deactivated. An index
	/// outside the array throws.
	/// </summary>
	public void ActiveTutorial(int number)
	{
		Tutorial[number].SetActive(value: true);
		for (int i = 0; i < Tutorial.Length; i++)
		{
			if (i != number)
			{
				Tutorial[i].SetActive(value: false);
			}
		}
	}

	public void FinishTutorial(string style)
	{
		isTutorial = false;
		base.gameObject.SetActive(value: false);
		PlayerPrefs.SetInt(style, 1);
	}

	/// <summary>
	/// Returns true while the key is absent, meaning that tutorial has not been finished.
	/// FinishTutorial writes the key with value 1.
	/// </summary>
	public static bool HasTutorial(string style)
	{
		if (!PlayerPrefs.HasKey(style))
		{
			return true;
		}
		return false;
	}
}
