using UnityEngine;

// Endless mode on the map: the popup with the reward of the stage reached in the last run, and the reward box it
// opens.
public class EndlessMapControl : MonoBehaviour
{
    public static EndlessMapControl instance;
    public GameObject popupRewardEndless;
    public UIEffectHandle boxEffect;

    void Awake()
    {
        instance = this;
    }
}
