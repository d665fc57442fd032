/*
 * A rating popup that grants 5 gems only once, guarded by a saved PlayerPrefs key, sets fromRate,
 * and on close calls GameSetting.RatingShow before destroying itself.
 */
using UnityEngine;

public class RatingPopup : MonoBehaviour {

    public static bool fromRate = false;
	// Use this for initialization
	void Start () {
        if (!PlayerPrefs.HasKey("Reward5gem_showrate"))
        {
            GameConstan.AddGem(5, true);
            UnityAnalyticsManager.Whisk_earning(5);
            PlayerPrefs.SetInt("Reward5gem_showrate",1);
            PlayerPrefs.Save();
        }
        fromRate = true;
	}
	public void closeRate()
	{
		GameSetting.RatingShow ();
		Destroy (this.gameObject);
	}

}
