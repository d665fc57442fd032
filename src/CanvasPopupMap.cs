/*
 * Opens the map screen's popups. Most show methods play the button-click sound and activate a
 * popup object assigned in the Inspector. The change-restaurant popup is instead cloned and placed
 * beside this canvas. The VIP popup opens only when an internet check passes, and otherwise a
 * no-internet popup is shown. Other code reaches this component through the static intance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CanvasPopupMap : MonoBehaviour
{

    /// <summary>
    /// Reassigned on every OnEnable, so it refers to the most recently enabled instance and is not
    /// cleared on disable.
    /// </summary>
    public static CanvasPopupMap intance;
    [Space]
    public GameObject popupRating;
    public GameObject popupCommingSoon;
    public GameObject popupWhatNew;
    public GameObject popupUnlockRes;
    public GameObject notJob;
    public GameObject popupComplete15level;
    public GameObject popupFB;
    public GameObject setting;
    public GameObject achievement;
    public GameObject popupChangeRestaurant;
    public GameObject popupVipIAP;
    void OnEnable()
    {
        intance = this;
    }
    public void ShowPopupRating()
    {
        // Reset before activation so the rating popup reads false on this path, whatever an
        // earlier opener set.
        RatingPopup.fromRate = false;
        popupRating.SetActive(true);
        SoundManager.instance.SoundButtonClick();
    }
    public void ShowPopupCommingSoon()
    {
        SoundManager.instance.SoundButtonClick();
        popupCommingSoon.SetActive(true);
    }
    public void ShowPopupWhatNew()
    {
        SoundManager.instance.SoundButtonClick();
        popupWhatNew.SetActive(true);
    }
    public void ShowUnlockRes()
    {
        SoundManager.instance.SoundButtonClick();
        popupUnlockRes.SetActive(true);

    }
    public void ShowComplete15level()
    {
        SoundManager.instance.SoundButtonClick();
        popupComplete15level.SetActive(true);
    }
    public void ShowPopupFB()
    {
        SoundManager.instance.SoundButtonClick();
        popupFB.SetActive(true);
    }
    public void ShowPopupChangeRestaurant()
    {
        // Each call creates a new copy, so repeated calls stack separate instances, and no click
        // sound plays here.
        GameObject obj = GameObject.Instantiate(popupChangeRestaurant);
        obj.transform.parent = this.transform.parent;
        // Assigning parent this way keeps the world scale, so local scale is reset to match the
        // prefab.
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
    }
    public void ShowVip()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            popupVipIAP.SetActive(true);
        }
        else
        { 
            GameSetting.showNoInternetPopup();
        }

        // Plays in both branches.
        SoundManager.instance.SoundButtonClick();
    }
}
