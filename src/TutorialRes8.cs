/*
 * Runs the cake-shop tutorial overlay. Start compares the level and FoodID1 with stored completion
 * keys and picks one step. SetStep records that step in the static CurrentStep and shows the
 * matching Tutorial object while hiding the rest. The Finish methods clear isTutorial, hide this
 * object and store the completion key, so HasTutorial reports that tutorial as done afterwards.
 * OnEnable needs GameManage.instance to exist already.
 */
using UnityEngine;

public class TutorialRes8 : MonoBehaviour
{
    public static TutorialRes8 instance;

    public GameObject[] Tutorial;

    public static int CurrentStep;

    public static bool isTutorial;

    public GameObject handB1;

    public GameObject handB12;

    public GameObject bubble12;

    private GameObject btnPanT1;

    private GameObject btnDish1;

    /// <summary>
    /// Runs before Start, so instance and the cached first pan and dish are ready when Start calls
    /// SetStep.
    /// </summary>
    private void OnEnable() {
        instance = this;
        btnPanT1 = GameManage.instance.Round_Pan[0];
        btnDish1 = GameManage.instance.ListDish_Bugger[0];
    }

    void Start()
    {
        // The branches are checked in order and the first match wins. Level 16 comes before any
        // food id, so a level-16 player still missing "CakeShopChocolateIcing" gets step 8
        // whatever FoodID1 is.
        if (HasTutorial("CakeShopChocolateIcing") && GameSetting.Num_Levels == 16)
        {
            isTutorial = true;
            SetStep(8);
        }
        else if (GameSetting.FoodID1 == 3 && HasTutorial("CakeShopChocolateFlake"))
        {
            isTutorial = true;
            SetStep(9);
        }
        else if (GameSetting.FoodID1 == 5 && HasTutorial("CakeShopBlueBurry"))
        {
            isTutorial = true;
            SetStep(10);
        }

        else if (GameSetting.FoodID1 == 2 && HasTutorial("CakeShopPink"))
        {
            isTutorial = true;
            SetStep(6);
        }
        else if (GameSetting.FoodID1 == 4 && HasTutorial("CakeShopWhite"))
        {
            isTutorial = true;
            SetStep(7);
        }
        else if (GameSetting.FoodID1 == 1 && HasTutorial("CakeShopStrawberry"))
        {
            isTutorial = true;
            SetStep(11);
        }
        else
        {
            // No pending tutorial matches, so the overlay removes itself.
            isTutorial = false;
            this.gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        CurrentStep = step;
        // Every case shows its Tutorial entry. Step 2 also clears MeatCompletel on the first pan,
        // step 4 sets the first dish's idFood to 0, and step 12 sends an analytics event. A step
        // outside 0–13 only updates CurrentStep.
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
                ActiveTutorial(step);
                btnPanT1.GetComponent<DragButton8>().MeatCompletel = false;
                break;
            case 3:
                CurrentStep = 3;
                ActiveTutorial(step);
                break;
            case 4:
                CurrentStep = 4;
                ActiveTutorial(step);
                btnDish1.GetComponent<DragOrderFood8>().idFood = 0;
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
                break;
            case 12:
                CurrentStep = 12;
                ActiveTutorial(step);
                UnityAnalyticsManager.tutorial_22();
                break;
            case 13:
                CurrentStep = 13;
                ActiveTutorial(step);
                break;
        }
    }

    public void ActiveTutorial(int number)
    {
        // The chosen index has no null check and must lie within Tutorial. The loop below skips
        // null entries.
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number && Tutorial[i]) Tutorial[i].SetActive(false);
        }
    }

    /// <summary>
    /// Stores the same key that the level-16 branch in Start checks, and also hides the first
    /// cakeSpine object.
    /// </summary>
    public void FinishTutorialDay1()
    {
        isTutorial = false;
        this.gameObject.SetActive(false);
        FoodManager8.intance.cakeSpine[0].gameObject.SetActive(false);
        PlayerPrefs.SetInt("CakeShopChocolateIcing", 1);
    }

    /// <summary>
    /// Style should be one of the keys Start checks, so that this tutorial is skipped on later
    /// runs.
    /// </summary>
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        base.gameObject.SetActive(value: false);
        PlayerPrefs.SetInt(style, 1);
    }

    public void ClickCoin()
    {
    }

    /// <summary>
    /// Any stored value, even 0, counts as finished. Only a missing key means the tutorial is still
    /// pending.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
