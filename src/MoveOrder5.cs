/*
 * Shows one ordered item flying to a target. Start picks the sprite from FoodManager5.instance by
 * idFood, wraps the object in a new parent, raises its draw order, tweens it to just left of
 * _target and then destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoveOrder5 : MonoBehaviour
{
    public Transform _target;
    public int idFood;

    void OnEnable()
    {
        
    }

    void Start()
    {
        // Ids 1 to 4 map to fish slots 0 to 3 and ids 5 to 8 to lobster slots 0 to 3 on the first
        // child; ids 9 and 10 set this object's own image.
        if (idFood < 5)
        {
            transform.GetChild(0).GetComponent<Image>().sprite = FoodManager5.instance.ListFoodFish[idFood - 1];
        }
        else if (idFood < 9)
        {
            transform.GetChild(0).GetComponent<Image>().sprite = FoodManager5.instance.ListFoodLobster[idFood - 5];
        }
        else if (idFood == 9)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager5.instance.soda1;
        }
        else if (idFood == 10)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager5.instance.soup;
        }

        GameObject go = new GameObject("Parent");
        go.transform.SetParent(transform.parent);
        go.transform.position = transform.position;
        transform.SetParent(go.transform);

        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            go.transform.SetSiblingIndex(0);
        }

        float timer = 0.25F;
        // Estimated time keeps the 0.25 second move running regardless of the time scale.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0f, 0f), timer).setUseEstimatedTime(true).setOnComplete(() => {
            Destroy(gameObject);
        });
    }
}
