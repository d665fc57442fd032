/*
 * Flies an order icon to a target and then destroys it. OnEnable runs before Start, so the sprite
 * is picked from idFood first; Start then moves the icon into a new holder, raises its canvas
 * sorting and tweens it to the target.
 */
using UnityEngine;

public class MoveOrder4 : MonoBehaviour
{
    public Transform _target;
    public int idFood;
    private void OnEnable()
    {
        // Only ids 33, 34 and 35 change the sprite; any other id keeps whatever sprite the Image
        // already has.
        switch (idFood)
        {
            case 33:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                break;
            case 34:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-2", GameSetting.PanSoupUp);
                break;
            case 35:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
                break;

        }
    }
    // Use this for initialization
    void Start()
    {
        // The holder takes the icon's old parent and position, so reparenting does not shift the
        // icon on screen.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        this.gameObject.GetComponent<Canvas>().overrideSorting = true;
        this.gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }
        float delay = 0.25f;
        // Estimated time lets the 0.25-second move run even while Time.timeScale is 0; the end
        // point is 0.15 units left of the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), delay).setUseEstimatedTime(true).setOnComplete(() =>
          {
              Destroy(gameObject);
          });
    }
    void onComplete()
    {
        Destroy(gameObject);
    }
}
