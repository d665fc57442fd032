/*
 * Runs the level-101 day-one tutorial from step 0, or the steps from 10 when FoodID3 is 1, each
 * only while its key is unstored; otherwise the object disables itself. A step shows one entry of
 * Tutorial and hides the others. The Finish methods clear isTutorial, hide the object and store
 * the key, so Start skips that branch next time.
 */
using UnityEngine;

public class TutorialRes7 : MonoBehaviour
{
    public static TutorialRes7 instance;

    public GameObject[] Tutorial;

    public static int CurrentStep;

    public static bool isTutorial;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (HasTutorial("TutorialSubwayDay1") && GameSetting.Num_Levels == 101)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.FoodID3 == 1 && HasTutorial("TutorialSoup7"))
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
        PlayerPrefs.SetInt("TutorialSubwayDay1", 1);
    }

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    /// <summary>
    /// True until the key has been stored with any value, as both Finish methods do.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
