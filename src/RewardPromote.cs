// The promo popup (LoadData.ShowPopupPromote, Prefab/Map/PopPromote): the reward the promo database gives this
// device, once for each code (keySave, kept in PlayerPrefs "PRC_UQID"). Collecting grants it and the map's popups
// go on (LoadData.CheckTutorial).
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class RewardPromote : MonoBehaviour
{
    public string keySave;
    public ModelReward modelReward;
    public Text txtCoin;
    public Text txtGem;

    private void Start()
    {
        txtCoin.text = "x" + modelReward.coin;
        txtGem.text = "x" + modelReward.whisk;
    }

    public void ClickCollect()
    {
        PlayerPrefs.SetString("PRC_UQID", keySave);
        GameData.OnRewardByModelReward(modelReward);
        UnityAnalyticsManager.Coin_earning(modelReward.coin);
        UnityAnalyticsManager.Whisk_earning(modelReward.whisk);
        SoundManager.instance.Sound_CollectGem();
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.updateHeart();
        }
        Destroy(gameObject);
        LoadData.instance.CheckTutorial();
    }
}
