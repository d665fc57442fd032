/*
 * Runs the level-161 tutorial. On that level, while TutorialController.HasTutorial holds for
 * "TutorialPizzaDay1", Start raises isTutorial and shows step 0 of Tutorial; otherwise the object
 * disables itself. Each step shows one entry and hides the other non-empty ones, and
 * FinishTutorial clears the flag, hides the object and stores the given key.
 */
using UnityEngine;

public class TutorialRes6 : MonoBehaviour
{
    public static TutorialRes6 instance;

    public GameObject[] Tutorial;

    public static int CurrentStep;

    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (TutorialController.HasTutorial("TutorialPizzaDay1") && GameSetting.Num_Levels == 161)
        {
            isTutorial = true;
            SetStep(0);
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

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
}
