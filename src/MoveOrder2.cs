/*
 * Flies a food icon to a target and destroys it on arrival. Start picks the sprite from
 * FoodManage1.instance by idFood, wraps the object in a new empty parent at the same spot, raises
 * its canvas sorting order, then tweens it for 0.25 seconds. The object needs Image and Canvas
 * components, and _target must be set before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder2 : MonoBehaviour {
    public Transform _target;
    public int idFood;

    void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start () {
        // Ids 3 to 9 map to taco sprites out of order (3→1, 4→3, 5→6, 6→5, 7→4, 8→7, 9→8); 12 is
        // soda, 13 guacamole; any other id keeps the current sprite.
        if(idFood == 1)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.burrito1;
        }
        else if(idFood == 2)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.burrito2;
        }
        else if(idFood == 3)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(1);
        }
        else if(idFood == 4)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(3);
        }
        else if(idFood == 5)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(6);
        }
        else if(idFood == 6)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(5);
        }
        else if (idFood == 7)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(4);
        }
        else if (idFood == 8)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(7);
        }
        else if (idFood == 9)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.CheckIdTaco(8);
        }
        else if (idFood == 12)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.imgSoda1;
        }
        else if(idFood == 13)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.imgGuacamol;
        }
        // The new parent sits under the old parent at this object's position, and SetParent keeps
        // the world position, so the icon does not jump.
        GameObject parentDrag = new GameObject("Parent");
        parentDrag.transform.SetParent(transform.parent);
        parentDrag.transform.position = transform.position;
        transform.SetParent(parentDrag.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            // In the tutorial the wrapper becomes the first child of its parent.
            parentDrag.transform.SetSiblingIndex(0);
        }
        float _time = 0.25f;
        // Estimated time makes the tween ignore Time.timeScale; it ends 0.15 world units left of
        // the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), _time).setUseEstimatedTime(true).setOnComplete(delegate ()
        {
            Destroy(gameObject);
        });

    }

    void onComplete()
    {
        Destroy(gameObject);
    }
}
