/*
 * Runs the restaurant's guided tutorial. Start picks one starting step from tutorial flags, the
 * level number and food IDs, or disables the object when none apply. SetStep stores the step in
 * static CurrentStep and usually shows only the matching Tutorial panel. ClickPanSushi starts rice
 * cooking on the first round pan and moves to step 2. FinishTutorial saves the given key in
 * PlayerPrefs and destroys the object, while the static isTutorial flag tells other code whether a
 * tutorial is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRes4 : MonoBehaviour
{
	public static TutorialRes4 instance;

	public GameObject[] Tutorial;

	public static int CurrentStep;

	public static bool isTutorial;

	[SerializeField]
	private Text textB2;

	[SerializeField]
	private GameObject cookRice;

	[SerializeField]
	private GameManage Manage;

	/// <summary>
	/// Branches are tested in order and only the first match starts a tutorial; for example, level
	/// 131 with its flag begins at step 0 even if a food flag also holds.
	/// </summary>
	private void Start()
	{
		instance = this;
		Manage = GameManage.instance;
		// Cached so ClickPanSushi can show the rice animation; Round_Pan[0] must carry a
		// DragButton4.
		cookRice = GameManage.instance.Round_Pan[0].GetComponent<DragButton4>().skeletonAnim;
		isTutorial = false;
		if (TutorialController.HasTutorial("TutorialDay1Res4") && GameSetting.Num_Levels == 131)
		{
			isTutorial = true;
			SetStep(0);
		}
		else if (TutorialController.HasTutorial("TutorialDay2Res4") && GameSetting.Num_Levels == 132)
		{
			isTutorial = true;
			SetStep(9);
		}
		else if (GameSetting.FoodID1 == 3 && TutorialController.HasTutorial("TutorialSalmon"))
		{
			isTutorial = true;
			SetStep(12);
		}
		else if (GameSetting.FoodID1 == 4 && TutorialController.HasTutorial("TutorialAvocado"))
		{
			isTutorial = true;
			SetStep(14);
		}
		else if (GameSetting.FoodID1 == 5 && TutorialController.HasTutorial("TutorialSeaweed"))
		{
			isTutorial = true;
			SetStep(15);
		}
		else if (GameSetting.FoodID2 == 1 && TutorialController.HasTutorial("TutorialSoup"))
		{
			isTutorial = true;
			SetStep(16);
		}
		else if (GameSetting.FoodID2 == 2 && TutorialController.HasTutorial("TutorialOnion"))
		{
			isTutorial = true;
			SetStep(17);
		}
		else
		{
			isTutorial = false;
			base.gameObject.SetActive(value: false);
		}
	}

	public void SetStep(int step)
	{
		CurrentStep = step;
		// A step outside 0 to 18 only updates CurrentStep and leaves every panel as it was.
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
		// Step 2 keeps the step-1 panel open, changing its text and hiding its hand animation
		// instead of switching panels.
		case 2:
			CurrentStep = 2;
			textB2.text = LocalizationText.GetText("766");
			Tutorial[1].transform.Find("hand/spine").gameObject.SetActive(value: false);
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
			ActiveTutorial(step);
			break;
		case 7:
			CurrentStep = 7;
			ActiveTutorial(step);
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
			// On iPad-shaped screens the hand and mask of panel 11 move to a fixed position.
			if (GameSetting.ScreenIpad())
			{
				Tutorial[11].transform.Find("hand").localPosition = new Vector3(280f, 430f, 0f);
				Tutorial[11].transform.Find("black").localPosition = new Vector3(280f, 430f, 0f);
			}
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
		case 18:
			CurrentStep = 18;
			ActiveTutorial(step);
			break;
		}
	}

	public void ClickPanSushi()
	{
		Manage.SetState_Round_Pan["Meat0"] = 1;
		cookRice.SetActive(value: true);
		Manage.Clock_Round[0].SetActive(value: true);
		Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice;
		// With fastCooking the rice time is halved, so a TimeRice of 10 becomes 5.
		if (GameConstan.fastCooking)
		{
			Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice / 2;
		}
		SetStep(2);
	}

	public void ActiveTutorial(int number)
	{
		// number must be a valid index into Tutorial; every other panel is hidden.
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
		PlayerPrefs.SetInt(style, 1);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDisable()
	{
		// Also runs when Start deactivates the object, so an unused or removed tutorial leaves the
		// flag false.
		isTutorial = false;
	}
}
