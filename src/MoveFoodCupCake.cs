/*
 * Flies this image toward _target once. Start wraps it in a new parent at its current spot, moves
 * it to 0.25 units left of the target in 0.5 s, hides the image and destroys it 0.5 s later, with
 * both timers ignoring Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MoveFoodCupCake : MonoBehaviour {
	public Transform _target;
	// Use this for initialization
	void Start () {
	
		GameObject parent = new GameObject("Parent");
		parent.transform.SetParent(this.transform.parent);
        parent.transform.localScale = Vector3.one;
		parent.transform.position = this.transform.position ;
		
		this.transform.SetParent(parent.transform);
		this.transform.localScale = Vector3.one;
		
		float time = 0.5f;

        LeanTween.move(this.gameObject, _target.transform.position+new Vector3(-0.25f,0,0), time).setUseEstimatedTime(true).setOnComplete(() =>
        {
            this.gameObject.GetComponent<Image>().enabled=false;
            DOVirtual.DelayedCall(0.5f,()=>{
                Destroy(this.gameObject);
            },true);
        }
);

		

	}
	void onComplete(){}
}
