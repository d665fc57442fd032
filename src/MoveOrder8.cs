/*
 * Flies an order icon to _target and destroys it on arrival, after first giving canolli and cream
 * orders their current sprites from FoodManager8.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder8 : MonoBehaviour {
    public Transform _target;
    public int idFood;
    void OnEnable() {
    }
    void Start() {
        if(idFood == 13) {//Caonolli
            gameObject.transform.GetChild(0).GetComponent<Image>().sprite = FoodManager8.intance.canolli;
        }
        else if(idFood == 14) {
            gameObject.GetComponent<Image>().sprite = FoodManager8.intance.cream1;
        }
        // The icon is wrapped in a new Parent object at the same spot, so the tutorial can move
        // the wrapper to the first sibling slot; the overriding Canvas with order 4 draws the icon
        // above lower-ordered canvases.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if(TutorialController.isTutorial) {
            parent.transform.SetSiblingIndex(0);
        }
        float time = 0.25f;
        // setUseEstimatedTime keeps the 0.25 second move running even when timeScale is 0; the
        // icon lands 0.15 units left of the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), time).setUseEstimatedTime(true).setOnComplete(() => {
            Destroy(gameObject);
        });

    }
}
