using UnityEngine;

// The upgrade scene's price tag backgrounds (affordable, not, recommended) and coin icons.
public class UIUpgrade : MonoBehaviour
{
    public static UIUpgrade instance;
    public Sprite sprEnable, sprDisable, sprRecoment;
    public Sprite coinActive, coinDeactive;

    void Awake()
    {
        instance = this;
    }
}
