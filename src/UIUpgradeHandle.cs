using UnityEngine;

// The upgrade scene's UI: the star effect shown on an item just upgraded.
public class UIUpgradeHandle : MonoBehaviour
{
    public static UIUpgradeHandle Instance { get; private set; }
    public GameObject FxUpgradeItem;

    void Awake()
    {
        Instance = this;
    }
}
