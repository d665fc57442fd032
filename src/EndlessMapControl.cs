using UnityEngine;

// Endless mode on the map: a restaurant's endless popup, the popup with the reward of the stage reached in the last
// run, and the reward box it opens.
public class EndlessMapControl : MonoBehaviour
{
    public static EndlessMapControl instance;
    public GameObject popupRewardEndless;
    public UIEffectHandle boxEffect;
    public PopupGoalEndless popupGoalEndless;

    void Awake()
    {
        instance = this;
    }

    // A restaurant's endless button (0..8); the popup's texts read SupportEndless.indexRestaurant. Opened from the
    // map's endless tutorial (step 41, LoadData.CheckTutorial), the popup holds the map's checks until it is closed.
    public void ShowPopupGoalEndless(int restaurant)
    {
        if (TutorialMap.isTutorialMap && TutorialMap.currentStep == 41)
        {
            TutorialMap.isTutorialMap = false;
            TutorialMap.instance.Tutorial[41].SetActive(false);
            SupportEndless.isTutorial = true;
        }
        SupportEndless.indexRestaurant = popupGoalEndless.indexRestaurant = restaurant;
        popupGoalEndless.gameObject.SetActive(true);
    }
}
