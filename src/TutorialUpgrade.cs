/*
 * Shows tutorial steps chosen by static flags that other code sets before this object starts:
 * isTutorial gives step 0, hasTutorialLost gives step 10, and neither hides the object.
 * FinishTutorial clears both flags and the step and stores the key, so the next start hides it
 * unless a flag is raised again.
 */
using UnityEngine;

public class TutorialUpgrade : MonoBehaviour
{
    public static TutorialUpgrade instance;
    public GameObject[] Tutorial;
    public int currentStep;
    public static bool isTutorial;
    public static bool hasTutorialLost;

    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        if (isTutorial)
        {
            SetStep(0);
        }
        else if (hasTutorialLost)
        {
            SetStep(10);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        currentStep = step;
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
        currentStep = 0;
        isTutorial = false;
        hasTutorialLost = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
}
