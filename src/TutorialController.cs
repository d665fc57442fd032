/*
 * Drives the in-level tutorials. OnEnable registers the static instance, caches the first pan,
 * first dish and cola machine from GameManage, and saves completion keys for tutorials whose level
 * the player has already passed. Start runs after that and picks at most one tutorial for the
 * current level whose key is still missing, then jumps to its first step; if none applies, the
 * controller switches itself off. SetStep records CurrentStep, does any setup the step needs and,
 * for most steps, shows its panel through ActiveTutorial. FinishTutorial saves a key, so
 * HasTutorial reports that tutorial as done on later runs.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;
    public GameObject[] Tutorial;
    /// <summary>
    /// Static, so other scripts can read the step without a reference; SetStep writes it for every
    /// value, including values no case handles.
    /// </summary>
    public static int CurrentStep;
    public GameObject handB5;
    public GameObject btnPanT1;
    public GameObject btnDish1, Coke;
    public GameObject starAnim;
    /// <summary>
    /// True while a tutorial runs; cleared when one finishes or when Start finds none to run.
    /// </summary>
    public static bool isTutorial = false;
// Use this for initialization

    private void OnEnable()
    {
        instance = this;
        btnPanT1 = GameManage.instance.Round_Pan[0];
        btnDish1 = GameManage.instance.ListDish_Bugger[0];
        Coke = GameManage.instance.Coke1;

        // turn off tutorial if > level 2
        if (GameConstan.GetLevelOpen()>2)
        {
            // Each key is saved once the opened level is past that tutorial's level: TimeBar 2,
            // Combo 3, Rush Hour 4, Bacon Cheese 5, Timer 7, Tomato 9. For example, with level 4
            // open, TimeBar and Combo are marked done, and Rush Hour still plays when level 4 is
            // entered.
            PlayerPrefs.SetInt("TutorialTimeBar", 1);
        }
        if (GameConstan.GetLevelOpen() > 4)
        {
            PlayerPrefs.SetInt("TutorialRushHour", 1);
        }
        if (GameConstan.GetLevelOpen() > 5)
        {
            PlayerPrefs.SetInt("TutorialBaconCheese", 1);
        }
        if (GameConstan.GetLevelOpen() > 3)
        {
            PlayerPrefs.SetInt("TutorialCombo", 1);
        }
        if (GameConstan.GetLevelOpen() > 7)
        {
            PlayerPrefs.SetInt("TutorialTimer", 1);
        }
        if (GameConstan.GetLevelOpen() > 9)
        {
            PlayerPrefs.SetInt("TutorialTomato", 1);
        }
    }

    void Start()
    {
        // On iPad screens the Rush Hour and Timer overlays (steps 26 and 14) get their dark mask
        // and hand moved before any step is shown.
        if (GameSetting.ScreenIpad())
        {
            Tutorial[26].transform.Find("black").localPosition = new Vector3(-121f, 428f, 0f);
            Tutorial[26].transform.Find("hand").localPosition = new Vector3(-121f, 429f, 0f);
            Tutorial[14].transform.Find("black").localPosition = new Vector3(-382f, 445f, 0f);
            Tutorial[14].transform.Find("hand").localPosition = new Vector3(-382f, 445f, 0f);
        }
        // ==== Check tutorial ==== 
        if (HasTutorial("TutorialDay1") && GameSetting.Num_Levels == 1)
        {
            // Only the first matching branch runs, and each one needs both the exact level and a
            // missing key. Level 1 starts at step 10, level 2 at 28 (and logs analytics), 3 at 11,
            // 4 at 26, 5 at 27, 7 at 14 and 9 at 22.
            isTutorial = true;
            SetStep(10);
            
        }
        else if (GameSetting.Num_Levels == 9 && HasTutorial("TutorialTomato"))
        {
            isTutorial = true;
            SetStep(22); // active tutorial Tomato
            
        }
        else if (GameSetting.Num_Levels == 4 && HasTutorial("TutorialRushHour"))
        {
            isTutorial = true;
            SetStep(26); // active tutorial Rush Hour
        }
        else if (GameSetting.Num_Levels == 5 && HasTutorial("TutorialBaconCheese"))
        {
            isTutorial = true;
            SetStep(27); // active tutorial Bacon Cheese
        }
        else if (GameSetting.Num_Levels == 3 && HasTutorial("TutorialCombo"))
        {
            isTutorial = true;
            SetStep(11); // active tutorial Combo
        }
        else if (GameSetting.Num_Levels == 2 && HasTutorial("TutorialTimeBar"))
        {
            isTutorial = true;
            SetStep(28); // active tutorial Time Bar
            // Log
            UnityAnalyticsManager.tutorial_03();
        }
        else if (GameSetting.Num_Levels == 7 && HasTutorial("TutorialTimer"))
        {
            isTutorial = true;
            SetStep(14);// active tutorial Timer
        }
        else
        {
            // No tutorial applies, so the controller hides itself, and isTutorial is cleared for
            // the scripts that check it.
            isTutorial = false;
            gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        // CurrentStep is written before the switch, so a step outside 0–28 still updates it while
        // the default case shows nothing.
        CurrentStep = step;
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

                break;
            case 3:
                
                CurrentStep = 3;
                // Step 3 does not switch panels: it keeps the step 2 panel and reveals its hand
                // with DragButton enabled.
                Tutorial[2].transform.Find("hand").gameObject.SetActive(true);
                Tutorial[2].transform.Find("hand").gameObject.GetComponent<DragButton>().enabled = true;

                break;
            case 4:
                
                CurrentStep = 4;
                ActiveTutorial(step);
                Transform panLv1 = Tutorial[4].transform.Find("btnDish1");
                DragOderFood bugerLv1 = panLv1.GetComponent<DragOderFood>();
                // Along with showing its panel, this step forces the tutorial dish to food id 2
                // and resets the real pan's MeatCompletel flag.
                bugerLv1.idFood = 2;
                btnPanT1.GetComponent<DragButton>().MeatCompletel = false;
                // Steps 4, 7, 10, 21 and 24 each report a tutorial analytics event.
                UnityAnalyticsManager.tutorial_02();
                break;
            case 5:
                
                CurrentStep = 5;
                ActiveTutorial(step);
                // Hides the burger animation on the first real dish cached in OnEnable.
                btnDish1.transform.Find("BurgerSpine").gameObject.SetActive(false);
                break;
            case 6:
                
                CurrentStep = 6;
                ActiveTutorial(step);

                break;
            case 7:
                
                CurrentStep = 7;
                ActiveTutorial(step);
                UnityAnalyticsManager.tutorial_01();
                break;
            case 8:
                
                CurrentStep = 8;
                ActiveTutorial(step);
                // Steps 8 and 9 switch on the cola machine cached in OnEnable.
                Coke.SetActive(true);
                break;
            case 9:
                CurrentStep = 9;
                ActiveTutorial(step);
                // The glass is child 1 of child 1 and the machine is child 0 of the cola object.
                // Their starting animations are built from GameSetting.SodaUp and CokeUp; for
                // example, SodaUp 2 gives "coca2". Initialize(true) rebuilds each skeleton so the
                // new starting animation takes effect.
                SkeletonGraphic glass = Coke.transform.GetChild(1).transform.GetChild(1).GetComponent<SkeletonGraphic>();
                SkeletonGraphic machine = Coke.transform.GetChild(0).GetComponent<SkeletonGraphic>();
                if (glass != null && machine != null)
                {
                    glass.startingAnimation = "coca" + GameSetting.SodaUp;
                    machine.startingAnimation = "" + GameSetting.CokeUp;
                    glass.timeScale = DragButton.TimeSpineGlass;
                    glass.Initialize(true);
                    machine.Initialize(true);
                }
                else
                {
                    // If either Spine component is missing, both names are logged, and the cola
                    // object is still shown without this setup.
                    Debug.LogError("glass.name = " + (glass != null ? glass.name : "null") +" -- machine.name =" + (machine != null ? machine.name : "null"));
                }
                Coke.SetActive(true);
                break;
            case 10:
                
                CurrentStep = 10;
                ActiveTutorial(step);
                // Log
                UnityAnalyticsManager.tutorial_start();
                break;
            case 11:
                
                CurrentStep = 11;
                // On iPad screens the step 11 mask and hand are moved before the panel is shown.
                if (GameSetting.ScreenIpad())
                {
                    Tutorial[11].transform.Find("black").localPosition = new Vector3(40f, 380f, 0f);   
                    Tutorial[11].transform.Find("hand").localPosition = new Vector3(40f, 380f, 0f); 
                }
                ActiveTutorial(step);
                break;
            case 12:
                
                CurrentStep = 12;
                // Combo is switched on in the top bar at step 12 and removed again at step 21.
                TopBar.instance.ActiveTutorialCombo(); // set active combo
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
            case 19:
                
                CurrentStep = 19;
                ActiveTutorial(step);
                break;
            case 20:
                
                CurrentStep = 20;
                ActiveTutorial(step);
                break;
            case 21:
                
                CurrentStep = 21;
                TopBar.instance.RemoveTutorialCombo();//remove combo
                ActiveTutorial(step);
                // Log
                UnityAnalyticsManager.tutorial_05();
                break;
            case 22:
                
                CurrentStep = 22;
                ActiveTutorial(step);
                break;
            case 23:
                
                CurrentStep = 23;
                ActiveTutorial(step);
                break;
            case 24:
                
                CurrentStep = 24;
                ActiveTutorial(step);
                // Log
                UnityAnalyticsManager.tutorial_06();
                break;
            case 25:
                
                CurrentStep = 25;
                ActiveTutorial(step);
                break;
            case 26:
                
                CurrentStep = 26;
                ActiveTutorial(step);
                break;
            case 27:
                
                CurrentStep = 27;
                ActiveTutorial(step);
                break;
            case 28:
                
                CurrentStep = 28;
                ActiveTutorial(step);
         
                break;
            default:
                break;
        }
    }

    public void ActiveTutorial(int number)
    {
        // The chosen entry is activated before the loop. An index outside the array throws, and
        // null or destroyed entries are skipped when hiding the rest.
        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number && Tutorial[i])
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    // onTutorialDay1
    public void FinishTutorialDay1()
    {
        // Day 1 always uses the TutorialDay1 key, while other tutorials pass their key to
        // FinishTutorial.
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("TutorialDay1", 1);
    }
    // common tutorial
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        // Saving any value makes HasTutorial return false for this key from then on.
        PlayerPrefs.SetInt(style, 1);
    }


    public void ClickCoin()
    {

    }
    public static bool HasTutorial(string style)
    {
        // Only whether the key exists matters, not its value.
        if (!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        return false;
    }
}
