/*
 * Pops up a "+numGem" combo label: the combo graphic grows to 1.3 and the gem text then drifts
 * upward, while a coroutine destroys the whole object 2.5 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class ComboEndless : MonoBehaviour {
    [SerializeField]
    private GameObject conbo;
    [SerializeField]
    private Text textGem;

    public int numGem;
	// Use this for initialization
	void Start () {
        textGem.text = "+" + numGem;
        LeanTween.scale(conbo,new Vector3(1.3f,1.3f,1f),0.25f).setOnComplete(()=> {
            // Scaling to the same 1.3 size works as a 2 s hold before the 5 s shrink.
            LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1f), 2f).setOnComplete(()=> {
                LeanTween.scale(conbo, Vector3.zero, 5f);
            });
            LeanTween.moveLocalY(textGem.gameObject,400f,5.5f).setEase(LeanTweenType.easeOutBack);
        });
        StartCoroutine(DestroyObject());
    }

    IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds(2.5f);
        Destroy(this.gameObject);
    }
}
