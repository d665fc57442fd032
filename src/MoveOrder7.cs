/*
 * Animates a food item flying to _target and destroys it when it arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using static TutorialController;

public class MoveOrder7 : MonoBehaviour {
    public Transform _target;
    public int idFood;

    private void OnEnable()
    {
        // idFood 8, 9 and 10 take the donut, filled soda and soup sprites from FoodManager7; any
        // other id keeps the current sprite.
        if(idFood == 8)
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.donut;
        else if (idFood == 9)
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.soda1;
        else if (idFood == 10)
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.soup;

    }

    void Start () {
        // The item is wrapped in a new "Parent" object at its own position, and the Canvas
        // override draws it at sorting order 4 during the flight; in the tutorial the wrapper
        // becomes the first sibling.
        GameObject parent = new GameObject("Parent");

        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }
        float time = 0.25f;
        // The 0.25 s tween ends 0.15 units left of the target, runs on real time so a zero
        // timeScale does not stall it, and destroys the item when done.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), time).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    void onComplete()
    { 
            Destroy(gameObject);

    }
}
