using DG.Tweening;
using GameSupport;
using UnityEngine;

// The reward box (daily goal, weekend quest, endless stage, full decoration, starter pack, IAP bundle): the reward is
// granted as the box starts (coins, gems and boosts through GameData.OnRewardByModelReward, endless tickets through
// SupportEndless); the box scales in, opens and shows the coins and gems, then the bars are refreshed, the box hides
// and callBackClaim is called. isIAP: a purchase's box, played as the other IAP effects (GameSupportUI.playingEffectIAP).
public class UIEffectHandle : MonoBehaviour
{
    public Canvas canvas;
    public GameObject volcanoParticle;
    public GameObject prefabReward;
    public GameObject rewardParent;

    public System.Action callBackClaim;

    private ModelReward modelReward;
    private bool isIAP;
    private GameObject rewardObj;

    public void OnStartEffect(ModelReward reward, DestinationParticle destination, System.Action callBackStart, bool isIAP = false)
    {
        OnStartEffect(reward, (int)destination, callBackStart, isIAP);
    }

    public void OnStartEffect(ModelReward reward, int sortingOrder, System.Action callBackStart, bool isIAP = false)
    {
        modelReward = reward;
        this.isIAP = isIAP;
        if (isIAP)
        {
            GameSupportUI.playingEffectIAP = true;
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = sortingOrder;

        GameData.OnRewardByModelReward(reward);
        if (reward.tickets > 0)
        {
            SupportEndless.AddTicketEndless(reward.tickets);
        }
        if (callBackStart != null)
        {
            callBackStart();
        }

        volcanoParticle.SetActive(false);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(() => {
            DOVirtual.DelayedCall(1f, OnOpenBox, true);
        });
    }

    public void OnSetCallBackClaim(System.Action callBack)
    {
        callBackClaim = callBack;
    }

    void OnOpenBox()
    {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(true);
        rewardObj = Instantiate(prefabReward, rewardParent.transform);
        rewardObj.transform.localPosition = Vector3.zero;
        rewardObj.transform.localScale = Vector3.one;
        rewardObj.GetComponent<UIRewardIAP>().onSetData(modelReward.coin, modelReward.whisk);
        DOVirtual.DelayedCall(2f, OnClaim, true);
    }

    void OnClaim()
    {
        Destroy(rewardObj);
        volcanoParticle.SetActive(false);
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
        if (isIAP)
        {
            GameSupportUI.playingEffectIAP = false;
            IAPItem.CheckShowIapAfter();
        }
        gameObject.SetActive(false);
        if (callBackClaim != null)
        {
            callBackClaim();
        }
    }
}
