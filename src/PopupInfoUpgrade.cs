using UnityEngine;
using UnityEngine.UI;

// The upgrade scene's popup for an item not open yet: its name.
public class PopupInfoUpgrade : MonoBehaviour
{
    public Text txtTitle;
}
