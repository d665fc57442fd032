/*
 * Shows a fried side item. Each enable registers the object as the static intance and plays a
 * short squash pop: it scales to 1.15 by 1.1 over 0.2 s, then back to 1 over 0.2 s. Start takes
 * the sprite from whichever food manager instance exists, checked in a fixed order, so the first
 * non-null manager wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fried : MonoBehaviour
{
    public int index;
    public static Fried intance;

    private void OnEnable()
    {
        intance = this;
        LeanTween.scale(this.gameObject, new Vector3(1.15f, 1.1f, 1f), 0.2f).setOnComplete(() => { LeanTween.scale(this.gameObject, Vector3.one, 0.2f); });
    }
    void Start()
    {
        if (FoodManage1.instance)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage1.instance.imgGuacamol;
        }
        else if (FoodManager5.instance)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager5.instance.soup;
        }
        else if (FoodManager6.instance)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager6.instance._chicken;
        }
        else if (FoodManager7.intance)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager7.intance.soup;
        }
        else if(FoodManage2.instance)
        {
            gameObject.GetComponent<Image>().sprite = FoodManage2.instance.donutHole;
        }
    }
}
