/*
 * Handles presses on the tutorial hand. Only at TutorialController step 5, and only if
 * GameManage.coins[3] is active, it collects that coin at the pointer's world position and ends
 * the day-one tutorial; other steps do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandPointer : MonoBehaviour, IPointerDownHandler {
	// Use this for initialization
	void Start () {
		
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        switch (TutorialController.CurrentStep)
        {
            case 5:
                GameObject cloud = GameManage.instance.coins[3].gameObject;
                if (cloud.activeSelf)
                {
                    Vector3 fingerPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    cloud.GetComponent<CoinsEffect>().ClickCoin(fingerPosition);
                    TutorialController.instance.FinishTutorialDay1();
                }
                break;
            case 7:
                break;
        }
    }
}
