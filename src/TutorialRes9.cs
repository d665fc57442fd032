/*
 * Runs the level-221 tutorial from step 0, or the steps from 10 when FoodID2 is 3, each while
 * TutorialController.HasTutorial holds for its key; otherwise the object disables itself. A step
 * shows one entry of Tutorial and hides the other non-empty ones. Finishing stores the key, so
 * that branch is not taken again.
 */
using UnityEngine;

public class TutorialRes9 : MonoBehaviour
{
    /// <summary>
    /// Names for steps 1 to 3; Start itself passes the plain numbers 0 and 10.
    /// </summary>
    public enum TutorialStep
    {
        click_waffle = 1,
        click_panWaffle = 2,
        click_cream = 3
    }

    public static TutorialRes9 instance;

    public GameObject[] Tutorial;

    public static int CurrentStep;

    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (TutorialController.HasTutorial("CreamWaffle") && GameSetting.Num_Levels == 221)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.FoodID2 == 3 && TutorialController.HasTutorial("CreamSprinkes"))
        {
            isTutorial = true;
            SetStep(10);
        }
        else
        {
            isTutorial = false;
            gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        CurrentStep = step;
        ActiveTutorial(step);
    }

    public void ActiveTutorial(int number)
    {
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number && Tutorial[i])
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    public void FinishTutorialDay1()
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("CreamWaffle", 1);
    }

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
}
