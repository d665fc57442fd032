using UnityEngine;

// The gameplay UI's prefabs that the serve code shows over a customer: the combo (x3/x4/x5) popup.
public class UIGamePlayHandle : MonoBehaviour
{
    public static UIGamePlayHandle Instance = null;

    public GameObject Combo;

    private void Awake()
    {
        Instance = this;
    }
}
