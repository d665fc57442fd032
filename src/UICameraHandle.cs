using UnityEngine;

// The UI camera of the scenes that play the coin/gem fly-in effects (map, upgrade, gameplay): while an effect
// plays it takes the size the effect's particles were made for, after it, back to the scene's own size.
public class UICameraHandle : MonoBehaviour
{
    public static UICameraHandle Instance;
    public float sizeEffect = 5f;

    private Camera cameraUI;
    private float sizeScene;

    void Awake()
    {
        Instance = this;
        cameraUI = GetComponent<Camera>();
        sizeScene = cameraUI.orthographicSize;
    }

    public void OnSetSizeCamera(bool isEffect)
    {
        cameraUI.orthographicSize = isEffect ? sizeEffect : sizeScene;
    }
}
