/*
 * Runs a level tutorial by enabling one object of Tutorial at a time. Start shows the day-one
 * steps from 0 on level 41, or the steps from 10 when FoodID2 is 4, each only while
 * TutorialController.HasTutorial holds for its key. Otherwise the object switches itself off and
 * isTutorial is false; the Finish methods store the key so that branch is skipped next time.
 */
using UnityEngine;

public class TutorialRes2 : MonoBehaviour
{
    public static TutorialRes2 instance;

    public GameObject[] Tutorial;

    public static int CurrentStep;

    public static bool isTutorial;

    public GameObject handB2;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        if (TutorialController.HasTutorial("TutorialRes2Day1") && GameSetting.Num_Levels == 41)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.FoodID2 == 4 && TutorialController.HasTutorial("TutorialCheeseMexcian"))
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

    /// <summary>
    /// Shows Tutorial[number] first, so that index must exist (step 10 needs eleven slots); empty
    /// slots are skipped while the rest are hidden.
    /// </summary>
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
        PlayerPrefs.SetInt("TutorialRes2Day1", 1);
    }

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
}
