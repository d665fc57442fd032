/*
 * Its OK button grants 1000 coins, logs the earning, plays a sound, returns to the map when the
 * win screen is active, then destroys the popup.
 */
using UnityEngine;

public class RewardRateControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void ButtonOk ()
    {
        GameConstan.AddCoin(1000, true);
        UnityAnalyticsManager.Coin_earning(1000);
        SoundManager.instance.Sound_ClickCoin();
        if (GameManage.instance && GameManage.instance._gameWin.active)
        {
            GameManage.instance.backToMap();
        }
        Destroy(this.gameObject);
    }

}
