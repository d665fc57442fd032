/*
 * Animates a served order item flying to a target. OnEnable picks the sprite from idFood and the
 * level: levels below 16 use the Upgrade set, levels from 101 use the Restaurant1 set, and levels
 * 16 to 100 keep the Image's current sprite. Start wraps the item in a new parent and moves that
 * parent to _target, while the item itself hops and scales up and back. iTween's completion
 * callback then destroys the item.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MoveOrder : MonoBehaviour
{
    private void OnEnable()
    {
        // Each sprite path is built from idFood and the upgrade levels in GameSetting. For
        // example, idFood 3 at level 120 with FishUp 2 loads
        // "Restaurant1/FishOrder/lettuce-fish2", and idFood 3 at level 10 with BurgerUp 1 loads
        // "Upgrade/Up1/burger3".
        switch (idFood)
        {
            case 1:
                if(GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/Up" + GameSetting.FishUp + "/fish1");
                }
                else if(GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + idFood);
                break;
            case 2:
                if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/FishOrder/fish" + GameSetting.FishUp + "-mazine" + GameSetting.MazineUp);
                }
                else if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + idFood);
                break;
            case 3:
                if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/FishOrder/lettuce-fish" + GameSetting.FishUp);
                }
                else if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + idFood);
                break;
            case 4:
                if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/FishOrder/lettuce-fish" + GameSetting.FishUp + "-mazine" + GameSetting.MazineUp);
                }
                else if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + idFood);
                break;
            case 5:
                if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burger" + idFood);
                else if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/Up" + GameSetting.ShrimpUp + "/shrimp1");
                }
                break;
            // Id 6 has only a Restaurant1 sprite, so below level 101 the Image keeps its current
            // sprite.
            case 6:
                if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/ShrimpOrder/shrimp" + GameSetting.ShrimpUp + "-salad");
                }
                break;
            case 7:
                if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.HotdogUp + "/hd7");
                else if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/ShrimpOrder/shrimp" + GameSetting.ShrimpUp + "-lemon" + GameSetting.LemondUp);
                }
                break;
            case 8:
                if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.SodaUp + "/soda");
                else if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/ShrimpOrder/shrimp" + GameSetting.ShrimpUp + "-salad-lemon" + GameSetting.LemondUp);
                }
                break;
            case 9:
                if (GameSetting.Num_Levels < 16)
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.FriedUp + "/fried");
                else if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/Up" + GameSetting.Soda3Up + "/soda");
                }
                break;
            // Like id 6, id 10 changes the sprite only from level 101.
            case 10:
                
                if (GameSetting.Num_Levels >= 101)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Restaurant1/Up" + GameSetting.SoupUp2 + "/soup");
                }
                break;
            default:
                break;
        }
       
    }

    private void Start()
    {
        // The wrapper carries the straight flight to the target, so the item can run its own local
        // hop and scale tweens at the same time without two position tweens acting on one
        // transform.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        // The wrapper is placed on the item before reparenting, which leaves the item at local
        // position zero; the later local y-to-0 tween relies on that to land back on the wrapper's
        // path.
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        // Overriding sorting with order 4 draws the flying item above canvases with a lower order;
        // this needs a Canvas component on the same object.
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        // During either tutorial, the wrapper is moved to the first sibling slot under the
        // original parent.
        if (TutorialController.isTutorial || TutorialRestaurant1.isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }
        float time = 0.65f;
        // The wrapper moves in world space to 0.15 units left of _target over 0.65 s. Its
        // oncomplete calls onComplete on this item's GameObject rather than on the wrapper.
        iTween.MoveTo(parent, iTween.Hash("position", _target.transform.position + new Vector3(-0.15f, 0, 0),
                                            "islocal", false, "time", time, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "onComplete", "oncompletetarget", gameObject));
        // The hop is two halves of 0.325 s each: MoveBy lifts the item 0.2 up, then after a 0.325
        // s delay MoveTo returns its local y to 0, so it lands as the wrapper arrives.
        iTween.MoveBy(gameObject, iTween.Hash("y", 0.2f,
           "time", time / 2, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(gameObject, iTween.Hash("y", 0,
             "islocal", true, "delay", time / 2, "time", time / 2, "easetype", iTween.EaseType.linear));
        // The starting scale is captured once, so both tweens measure from it: a scale of 1 grows
        // to 1.2 in 0.325 s, then returns to 1 in the next 0.325 s.
        Vector3 imageScale = gameObject.transform.localScale;
        // Image Scaling
        iTween.ScaleTo(gameObject, iTween.Hash("scale", imageScale * 1.2f,
           "time", time * 1 / 2, "easetype", iTween.EaseType.easeOutQuad));
        // Image Scaling Back
        iTween.ScaleTo(gameObject, iTween.Hash("scale", imageScale * 1f,
                    "time", time * 1 / 2, "delay", time * 1 / 2, "easetype", iTween.EaseType.easeInQuad));
    }

    public int idFood;
    public UnityEngine.Transform _target;
    public bool isRandomFly;

    /// <summary>
    /// iTween calls this through the wrapper MoveTo's oncomplete settings once the flight ends.
    /// </summary>
    private void onComplete()
    {
        Destroy(gameObject);
    }

}
