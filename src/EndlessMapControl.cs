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

    // A restaurant's endless button (0..8); the popup's texts read SupportEndless.indexRestaurant.
    public void ShowPopupGoalEndless(int restaurant)
    {
        SupportEndless.indexRestaurant = popupGoalEndless.indexRestaurant = restaurant;
        popupGoalEndless.gameObject.SetActive(true);
    }
}
