/*
 * Runs a step-by-step restaurant tutorial by showing one panel from Tutorial at a time. On Start
 * it checks PlayerPrefs keys and level or food settings to pick a starting step, or deactivates
 * itself when none applies. Steps then advance through SetStep, which records the step in the
 * static CurrentStep and sets up the panel's scene objects. FinishTutorial and FinishTutorialDay1
 * write the matching key so that HasTutorial returns false for it from then on.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRestaurant1 : MonoBehaviour
{
    /// <summary>
    /// Only the first enabled object is stored here, because OnEnable never replaces a non-null
    /// value.
    /// </summary>
    public static TutorialRestaurant1 instance;
    /// <summary>
    /// Panels indexed by step number, so any step passed to ActiveTutorial must be a valid index
    /// into this array.
    /// </summary>
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;
    public GameObject handB5;
    public GameObject btnPanT1;
    public GameObject btnDish1;
    public GameObject Coke;
    public GameObject starAnim;
    // Use this for initialization
    void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
        // These three references are fetched again on every enable, so GameManage.instance must
        // already be assigned by then.
        btnPanT1 = GameManage.instance.Round_Pan[0];
        btnDish1 = GameManage.instance.ListDish_Bugger[0];
        Coke = GameManage.instance.Coke1;
    }

    void Start()
    {
        // The branches are tested in order and only the first match runs, so the level-191 day-one
        // tutorial takes priority over every food tutorial.
        if (HasTutorial("TutorialSeafoodDay1") && GameSetting.Num_Levels == 191)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if ((GameSetting.FoodID2 == 1 && HasTutorial("TutorialShrimp")))
        {
            isTutorial = true;
            CurrentStep = 20;
            SetStep(20);
        }

        else if (GameSetting.FoodID1 == 1 && HasTutorial("TutorialMazine"))
        {
            isTutorial = true;
            CurrentStep = 21;
            SetStep(CurrentStep);
        }
        else if(GameSetting.FoodID2 == 3 && HasTutorial("TutorialLettuce"))
        {
            isTutorial = true;
            CurrentStep = 22;
            SetStep(CurrentStep);
        }
        else if (GameSetting.FoodID3 == 1 && HasTutorial("TutorialSoup"))
        {
            isTutorial = true;
            CurrentStep = 23;
            SetStep(CurrentStep);
        }
        else if (GameSetting.FoodID2 == 2 && HasTutorial("TutorialSalad"))
        {
            isTutorial = true;
            CurrentStep = 24;
            SetStep(CurrentStep);
        }
        else if (GameSetting.FoodID1 == 2 && HasTutorial("TutorialLemon"))
        {
            isTutorial = true;
            CurrentStep = 25;
            SetStep(CurrentStep);
        }
        else
        {
            // No tutorial is pending here, so isTutorial is cleared and the object hides itself.
            isTutorial = false;
            this.gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        // Recorded first so that steps with no case, such as 26 or anything above 27, still update
        // CurrentStep even though no panel changes.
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
            // Step 3 does not switch panels: it keeps panel 2 visible and swaps its bubble text
            // while showing the hand image.
            case 3:
                CurrentStep = 3;

                Tutorial[2].transform.Find("Image/bubble/Text").gameObject.SetActive(false);
                Tutorial[2].transform.Find("Image/bubble/Text1").gameObject.SetActive(true);
                Tutorial[2].transform.Find("hand/Image").gameObject.SetActive(true);
                break;
            case 4:
                CurrentStep = 4;
                ActiveTutorial(step);
                DragOrderFood5 dragOrder = Tutorial[4].transform.Find("btnDish1").GetComponent<DragOrderFood5>();
                dragOrder.idFood = 1;
                // Pops the dish to 1.2 by 1.1 and back to 1 over two 0.3-second tweens, about 0.6
                // seconds in all.
                LeanTween.scale(dragOrder.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    LeanTween.scale(dragOrder.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
                });
                btnPanT1.GetComponent<DragButton5>().MeatCompletel = false;

                btnDish1.transform.Find("Fish").gameObject.SetActive(false);
                break;
            case 5:
                CurrentStep = 5;
                ActiveTutorial(step);

                btnDish1.transform.Find("Fish").gameObject.SetActive(false);
                break;
            case 6:
                CurrentStep = 6;
                ActiveTutorial(step);

                break;
            case 7:
                CurrentStep = 7;
                ActiveTutorial(step);

                DragOrderFood5 stripCoke = Tutorial[7].transform.Find("Coke").GetComponent<DragOrderFood5>();

                stripCoke.idFood = 9;
                // The path is built from Soda3Up, so a value of 2 loads "Restaurant1/Up2/Soda"
                // from Resources.
                stripCoke.gameObject.transform.Find("Glass").GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/Up" + GameSetting.Soda3Up + "/Soda");

                // The game's own Coke object stays hidden while the tutorial copy is shown, and
                // step 8 shows it again.
                Coke.SetActive(false);
                break;
            case 8:
                CurrentStep = 8;
                ActiveTutorial(step);
                Coke.SetActive(true);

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
                DragButton5 clickButton = Tutorial[11].transform.Find("btnPanT1").GetComponent<DragButton5>();
                clickButton.burn = true;
                break;
            case 12:
                CurrentStep = 12;
                
                ActiveTutorial(step);
                DragOrderFood5 dragOrderFood = Tutorial[12].transform.Find("btnDish1").GetComponent<DragOrderFood5>();
                dragOrderFood.idFood = 1;
                break;
            case 13:
                CurrentStep = 13;
                ActiveTutorial(step);
                break;

            case 14:
                // Steps 14, 15 and 16 each show their own panel but leave CurrentStep at 12.
                CurrentStep = 12;
                
                ActiveTutorial(step);
                break;
                
            case 15:
                CurrentStep = 12;
                ActiveTutorial(step);
                break;

            case 16:
                CurrentStep = 12;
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
                ActiveTutorial(step);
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
                break;
            case 25:
                CurrentStep = 25;
                ActiveTutorial(step);
                break;
            case 27:
                CurrentStep = 27;
                ActiveTutorial(step);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Activates the requested panel first and then deactivates all the others, so exactly one
    /// panel stays active. An index outside Tutorial throws IndexOutOfRangeException.
    /// </summary>
    public void ActiveTutorial( int number)
    {
        Tutorial[number].SetActive(true);
        for(int i = 0; i< Tutorial.Length;i++)
        {
            if(i != number)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    public void FinishTutorialDay1()
    {
        isTutorial = false;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt("TutorialSeafoodDay1", 1);
    }

    /// <summary>
    /// style is the PlayerPrefs key that was checked in Start, for example "TutorialSalad", and
    /// writing it stops that tutorial from starting again.
    /// </summary>
    public void FinishTutorial(string style)
    {
        isTutorial = false;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt(style, 1);
    }

    public void ClickCoin()
    {
        
    }

    /// <summary>
    /// Returns true only while the key has never been saved, meaning that tutorial has not been
    /// finished; the stored value itself is ignored.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        if(!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        return false;
    }
}
