/*
 * Runs a one-time boost tutorial during gameplay. On start, outside decorate mode, levels 8, 10
 * and 15 each open their own tutorial at step 0, 3 or 6, but only while that tutorial's
 * PlayerPrefs key is absent. SetStep shows one panel of the Tutorial array and hides the rest. The
 * static instance, CurrentStep and isTutorial let other code read and drive the tutorial.
 * FinishTutorial stores the key, so HasTutorial returns false on later plays, and sets the game
 * state to playing.
 */
using UnityEngine;

public class TutorialBoostGamePlay : MonoBehaviour
{
    public static TutorialBoostGamePlay instance = null;
    public GameObject[] Tutorial;

    public static int CurrentStep = 0;

    public static bool isTutorial = false;

    void OnEnable()
    {
        // Whichever object was enabled most recently becomes the shared instance.
        instance = this;
    }


    public static int countCus = 0;

    // Use this for initialization
    void Start()
    {
        // Statics keep their values across scene loads, so the flag is cleared before any level
        // check.
        isTutorial = false;
        if (!GameSetting.isDecorate) {
            if (GameSetting.Num_Levels == 8 && HasTutorial("TutorialUseCake"))
            {
                isTutorial = true;
                SetStep(0);
            }
            else if (GameSetting.Num_Levels == 10 && HasTutorial("TutorialBoostHappyHour"))
            {
                isTutorial = true;
                SetStep(3);
                // Levels 10 and 15 set up three characters; level 8 does not.
                GameManage.instance.Init3Character();
            }
            else if (GameSetting.Num_Levels == 15 && HasTutorial("TutorialBoostGroceries"))
            {
                isTutorial = true;
                SetStep(6);
                GameManage.instance.Init3Character();
            }
        }
    }

    public void SetStep(int step)
    {
        // A step outside 0–8 is still stored here but shows no panel.
        CurrentStep = step;

        switch (step)
        {
            case 0:
                CurrentStep = 0;
                ActiveTutorial(step);
                if (GameSetting.ScreenIpad())
                {
                    // On iPad screens the first panel's edges are widened to the left.
                    Tutorial[0].GetComponent<RectTransform>().offsetMin = new Vector2(-604, 0);
                    Tutorial[0].GetComponent<RectTransform>().offsetMax = new Vector2(20, 0);
                }
                UnityAnalyticsManager.tutorial_14();
                break;

            case 1:
                CurrentStep = 1;
                ActiveTutorial(step);
                break;

            case 2:
                CurrentStep = 2;
                ActiveTutorial(step);
                break;

            case 3:
                CurrentStep = 3;
                ActiveTutorial(step);
                break;

            case 4:
                CurrentStep = 4;
                ActiveTutorial(step);
                UnityAnalyticsManager.tutorial_15();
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
                UnityAnalyticsManager.tutorial_19();
                break;

            case 8:
                CurrentStep = 8;
                ActiveTutorial(step);
                break;


            default:
                break;
        }
    }

    public void ActiveTutorial(int number)
    {        
        // The index must hold a non-null panel; the loop below skips null entries when hiding.
        Tutorial[number].SetActive(true);        

        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
            {
                if (Tutorial[i])
                {
                    Tutorial[i].SetActive(false);                    
                }
            }

        }       
    }

	public void FinishTutorial(string style)
	{
		isTutorial = false;
		// Deactivating this object hides every panel together.
		transform.gameObject.SetActive(false);
		// Any stored value counts, since HasTutorial only checks whether the key exists.
		PlayerPrefs.SetInt (style, 1);

		GameSetting._gameState = GameSetting.GameState.isPlaying;
	}

	public static bool HasTutorial(string style)
	{
		if (!PlayerPrefs.HasKey (style)) {
			return true;
		} else {
			return false;
		}
	}
}
