using System.Collections;
using GameSupport;
using UnityEngine;

// The game's AdMob wrapper (an object of the start scene that lives on): interstitials at level complete, loading and
// pause, and rewarded videos (the wheel's free spin; the map's free gem / coins, whose popup names its own method to
// be called). A watched video sets GameSetting.isNotCloseAds and gives its reward. AdMob is an outside service that
// can't be reached here: no ad ever loads, so none is shown and no rewarded video is watched, unless a test sets
// rewardedAdWatched. It also keeps the cloud save's snapshot (GPGS_CloudSave fills it; signed out, it never does).
public class AdsController : MonoBehaviour
{
    public enum AdLocation
    {
        LevelComplete,
        Loading,
        Pause
    }

    public static AdsController instance;
    public static PlayerGameData cloud_playerGameData;
    // Test switch: a rewarded video loads and the player watches it to the end (off: no ad loads).
    public static bool rewardedAdWatched;

    // Debug shortcuts (the wheel's and the map's timers in minutes).
    public bool GetDebugInfo;

    private AdsRewardType rewardType;
    private GameObject rewardTarget;
    private string rewardMethod;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AdMobLoadInter(AdLocation location)
    {
        Debug.Log("AdMob: interstitial " + location + " not loaded (offline)");
    }

    public bool HasAdMobInterstial(AdLocation location)
    {
        return false;
    }

    public void ShowAdMobInter(AdLocation location)
    {
        if (!HasAdMobInterstial(location))
        {
            AdMobLoadInter(location);
        }
    }

    public void AdMobLoadRewarded()
    {
        if (!rewardedAdWatched)
        {
            Debug.Log("AdMob: rewarded video not loaded (offline)");
        }
    }

    public bool HasAdMobRewarded()
    {
        return rewardedAdWatched;
    }

    public void ShowAdMobRewarded(AdsRewardType type)
    {
        rewardType = type;
        rewardTarget = null;
        ShowRewarded();
    }

    public void ShowAdMobRewarded(GameObject target, string methodName)
    {
        rewardTarget = target;
        rewardMethod = methodName;
        ShowRewarded();
    }

    void ShowRewarded()
    {
        GameSetting.isNotCloseAds = false;
        if (!HasAdMobRewarded())
        {
            AdMobLoadRewarded();
            return;
        }
        StartCoroutine(PlayRewarded());
    }

    // The video plays over the game; AdMob answers once it was watched to the end.
    IEnumerator PlayRewarded()
    {
        yield return null;
        OnUserEarnedReward();
    }

    // AdMob's answer when the video was watched to the end.
    void OnUserEarnedReward()
    {
        GameSetting.isNotCloseAds = true;
        if (rewardTarget != null)
        {
            rewardTarget.SendMessage(rewardMethod);
        }
        else if (rewardType == AdsRewardType.Spin)
        {
            WheelScene.instance.RewardGemForVideo();
        }
    }
}
