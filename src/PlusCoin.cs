/*
 * Animates a floating coin label: it grows from 0.9 to full size in 0.2 s, rises 30 local units
 * over 0.8 s, then fades to transparent yellow in 0.2 s and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlusCoin : MonoBehaviour
{
    public Text txtNUmber;
    
    void Start()
    {
        
        Vector3 vec = transform.localPosition + new Vector3(0, 30, 0);
        Color origi = gameObject.GetComponent<Text>().color;
        transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutQuart).setOnComplete(() => { LeanTween.moveLocal(gameObject, vec, 0.8f).setOnComplete(() => {
            LeanTween.textColor(gameObject.GetComponent<RectTransform>(), new Color(1, 1, 0, 0), 0.2f).setOnComplete(() => Destroy(gameObject));
        });
        });
    }
}
