/*
 * Shows one tutorial panel at a time from the Tutorial array and records completion in
 * PlayerPrefs. CurrentStep and isTutorial are static, so they outlive the component; isTutorial
 * must already be true when Start runs for step 0 to appear. The finish methods clear isTutorial,
 * store a flag and hide the object, and HasTutorial reports true while a given flag is absent.
 */
using UnityEngine;


	public class TutorialDecorate : MonoBehaviour {

    public static TutorialDecorate instance;
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    void OnEnable()
    {
        instance = this;
    }

	void Start ()
    {
	
        if (isTutorial)
        {
            SetStep(0);
        }
	}
    /// <summary>
    /// Steps 0 to 4 show the matching panel; any other step only updates CurrentStep. On iPad
    /// screens steps 1 and 4 first move the child "black" to fixed positions, and step 2 also
    /// reports tutorial_11 to analytics.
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
                if(GameSetting.ScreenIpad())
                {
                    Tutorial[1].transform.Find("black").localPosition = new Vector3(-152,-621,0);
                }
                ActiveTutorial(step);
                break;
            case 2:
                CurrentStep = 2;
                ActiveTutorial(step);
                UnityAnalyticsManager.tutorial_11();
                break;
            case 3:
                CurrentStep = 3;
                ActiveTutorial(step);
                break;
            case 4:
                CurrentStep = 4;
                if(GameSetting.ScreenIpad())
                {
                    Tutorial[4].transform.Find("black").localPosition = new Vector3(-20,-355,0);
                }
                ActiveTutorial(step);
                break;
            default:
                
                break;
        }
    }
    /// <summary>
    /// The chosen panel is activated without a null check, so number must index a set entry. The
    /// other entries are deactivated only when they test true, which skips empty or destroyed ones.
    /// </summary>
    public void ActiveTutorial(int number)
    {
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
    public void ClickBuyTime()
    {
        PlayerPrefs.SetInt("TutorialLevel7", 1);
        BuyTimeDecorate.instance.ClickButtonBuy();
    }
    public void ClickCarTutorial()
    {
        ClickDecorateBurger.instance.ClickCarTutorial();
    }
    /// <summary>
    /// Finishs the tutorial decorate.
    /// </summary>
    public void FinishTutorialDecorate()
    {
        CurrentStep = 0;
        isTutorial = false;
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Marks "TutorialLevel7" and the given style key as done; the style key is the one HasTutorial
    /// checks.
    /// </summary>
    public void FinishTutorial(string style)
    {
        PlayerPrefs.SetInt("TutorialLevel7",1);
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }
    public static bool HasTutorial(string style)
    {

        if (!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        return false;
    }
}
