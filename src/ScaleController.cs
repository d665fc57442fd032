/*
 * Adjusts the gameplay UI layout at start. When GameSetting.ScreenIpad() is true, it shrinks this
 * object and the pause button to 0.8, sets the boost item offsets and moves the top bar; otherwise
 * the scale stays one.
 */
using UnityEngine;

public class ScaleController : MonoBehaviour {

    public Transform boostItem;
    public Transform topbar;
    public Transform btnPause;// Use this for initialization
    void Start () {
        if (GameSetting.ScreenIpad())// IPad
        {
            transform.localScale = Vector3.one* 0.8f;
            boostItem.GetComponent<RectTransform>().offsetMin = new Vector2(126, 105);
            boostItem.GetComponent<RectTransform>().offsetMax = new Vector2(126, 105);
            btnPause.localScale = new Vector3(0.8f,0.8f,1f);
            topbar.localPosition = new Vector3(-46f,100f,0f);
        }
        else // Iphone
        {
            transform.localScale = Vector3.one;  
        }
	}
}
