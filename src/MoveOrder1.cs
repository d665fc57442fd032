/*
 * Flying food icon. On enable it picks its sprite from idFood; on Start it wraps itself in a new
 * parent at the same spot, sorts above other canvases, tweens toward _target and destroys itself
 * on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder1 : MonoBehaviour {
    public Transform _target;
    public int idFood;

    void OnEnable()
    {
        if(idFood <= 5)
        {
            // Ids from 1 to 5 index List_Burger from zero, so id 3 uses element 2. Id 8 uses the
            // drink sprite, and other ids keep the current sprite.
            gameObject.GetComponent<Image>().sprite = FoodManage.instance.List_Burger[idFood - 1];
        }
        else if(idFood == 8)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage.instance.imgCoca;
        }
    }

    void Start()
    {
        GameObject obj_Parent = new GameObject("Parent");
        obj_Parent.transform.SetParent(this.transform.parent);
        obj_Parent.transform.position = this.transform.position;
        this.transform.SetParent(obj_Parent.transform);
        this.gameObject.GetComponent<Canvas>().overrideSorting = true;
        this.gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            // During the tutorial the wrapper is moved to the first sibling position under the
            // original parent.
            obj_Parent.transform.SetSiblingIndex(0);
        }

        float myTime = 0.25f;
        // Lands 0.15 units left of the target after 0.25 s; estimated time makes the move ignore
        // Time.timeScale.
        LeanTween.move(this.gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), myTime).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }
}
