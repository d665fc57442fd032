/*
 * Reparents the order under a new "Parent" object at the same spot, lifts its canvas to sorting
 * order 4 so it draws above the scene, and tweens it for 0.25 s to 0.15 units left of the target's
 * position, where it is destroyed.
 */
using UnityEngine;

// A served pizza-restaurant order flying to the customer's order bubble.
public class MoveOrder6 : MonoBehaviour
{
    public Transform _target;

    void Start()
    {
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }
        float time = 0.25f;
        // setUseEstimatedTime makes LeanTween run on real time, so the flight still finishes while
        // Time.timeScale is 0.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), time).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
