/*
 * Drives the map's first tutorials by showing one child object of Tutorial at a time. On the very
 * first start step 1 is shown and "TutorialMap1" is stored at once, so it is not offered again
 * even if left unfinished. Later starts show step 2 until a FinishTutorial call stores
 * "TutorialMap2".
 */
using UnityEngine;

public class TutorialMap : MonoBehaviour
{
    public static TutorialMap instance;
    public static bool isTutorialMap = false;
    public GameObject[] Tutorial;
    public static int currentStep = 0;

    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        if (!PlayerPrefs.HasKey("TutorialMap1"))
        {
            SetStep(1);
            PlayerPrefs.SetInt("TutorialMap1", 1);
        }
        else if (!PlayerPrefs.HasKey("TutorialMap2"))
        {
            SetStep(2);
        }
    }

    public void SetStep(int step)
    {
        currentStep = step;
        isTutorialMap = true;
        ActiveStep(step);
    }

    /// <summary>
    /// The index must exist in Tutorial; empty slots are skipped while the others are hidden.
    /// </summary>
    public void ActiveStep(int number)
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

    public void FinishTutorial(string key)
    {
        isTutorialMap = false;
        Tutorial[currentStep].SetActive(false);
        PlayerPrefs.SetInt(key, 1);
    }
}
