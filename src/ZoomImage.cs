/*
 * Each time it is enabled, the object swells to 1.05 scale over 0.25 s, then eases back to full
 * size.
 */
using UnityEngine;

public class ZoomImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		LeanTween.scale (gameObject, new Vector3 (1.05f, 1.05f, 1f), 0.25f).setEase (LeanTweenType.easeInBack).setOnComplete(()=>
			LeanTween.scale(gameObject,Vector3.one,0.25f).setEase(LeanTweenType.easeOutBack));
	}
}
