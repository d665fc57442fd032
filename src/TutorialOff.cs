/*
 * Finishes a tutorial chosen by its inspector step number. Steps 12 to 18 map to completion keys
 * such as TutorialDay2, TutorialTimer or TutorialBin, and OffTutorial passes the key to
 * TutorialController.instance.FinishTutorial, which hides the controller and saves that key. The
 * controller's OnEnable must have set that instance first.
 */
using UnityEngine;

public class TutorialOff : MonoBehaviour {

    public int step = 0;
    private string styleStep;
	// Use this for initialization
	void Start () {
	
	}

    void OffTutorial()
    {
        switch (step)
        {
            case 12:
                styleStep = "TutorialDay2";
                break;
            case 13:
                styleStep = "TutorialTimer";
                break;
            case 14:
                styleStep = "TutorialHeart";
                break;
            case 15:
                styleStep = "TutorialGem";
                break;
            case 16:
                styleStep = "TutorialCustomerHungry";
                break;
            case 17:
                styleStep = "TutorialItemBurn";
                break;
            case 18:
                styleStep = "TutorialBin";
                break;
            default:
                break;
        }
        TutorialController.instance.FinishTutorial(styleStep);
    }
	
}
