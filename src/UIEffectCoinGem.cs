/*
 * Plays the on-screen reward animation for a purchase that grants both coins and gems, and
 * restores the game's music afterwards. Start scales the panel in, pauses whichever music owner
 * exists and then, one second later, opens the box effect. Three seconds later the box is hidden
 * and the coin and gem groups fly to the top bar's icons. When they land, reward labels spawn, the
 * panel hides, and two seconds later the music resumes and the object destroys itself, clearing
 * the shared playingEffectIAP flag. onSetText must run before the groups land, or the labels show
 * zero. Every tween and timer ignores Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameSupport;

// The IAP effect of a pack that gives both coins and gems (UIIAPHandle.OnPlayEffect with both): as UIEffectCoinIAP
// and UIEffectGem, with the coins flying to the bar's coin icon and the gems to its gem icon.
public class UIEffectCoinGem : MonoBehaviour {

    public GameObject volcanoParticle;
    public GameObject volcanoParticle2;
    public GameObject prefabReward;
    public Text txtCoinQuantity;
    public Text txtGemQuantity;
    public GameObject coinEffectParent;
    public GameObject gemEffectParent;

    public Spine.Unity.SkeletonAnimation animationBox;
    public Spine.Unity.SkeletonAnimation animationGem;

    AudioSource audioSource;
    bool musicPaused;
    /// <summary>
    /// Amounts stored by onSetText and read only when the reward labels spawn; both stay 0 if
    /// onSetText is never called.
    /// </summary>
    int coin;
    int gem;

    void Start () {
        GameSupportUI.playingEffectIAP = true;
        audioSource = GetComponent<AudioSource>();
        // Starting at zero scale makes the tween grow the panel to full size over 0.5 s;
        // SetUpdate(true) and DelayedCall's true flag use unscaled time, so this runs even while
        // the game is paused.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true).OnComplete(()=> {
            DOVirtual.DelayedCall(1f, () => {
                OnPlayEffectIAP();
            }, true);
        });
        // Only the first of the three music owners found is paused; onEnableMapSound checks them
        // in the same order, so the same one resumes.
        if (MapController.instance)
        {
            if (MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.Pause();
            }
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPauseUpgradeBGSound();
        }
        else if (BackgroudMusic.Intance)
        {
            // Remembers whether the background music was actually playing, so onEnableMapSound
            // restarts it only in that case.
            musicPaused = BackgroudMusic.Intance.audio.isPlaying;
            BackgroudMusic.Intance.PauseMusic();
        }
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
    }

    private void Update()
    {
        // At a time scale of 0 the Spine components advance by zero each frame; stepping them by
        // unscaled delta keeps the box and gem animations moving during a pause.
        if (Time.timeScale == 0)
        {
            animationBox.Update(Time.unscaledDeltaTime);
            animationGem.Update(Time.unscaledDeltaTime);
        }
    }

    TweenCallback OnPlayEffectIAP()
    {
        SoundManager.instance.Sound_OpenBoxIAP();
        volcanoParticle.SetActive(true);
        // Both 3 s timers start together: the box effect gives way to the flying rewards, and the
        // box animation freezes on its current frame.
        DOVirtual.DelayedCall(3f, () => {
            IEOnDeactiveBoxEffect();
        }, true);

        DOVirtual.DelayedCall (3f, () => {
            OnPauseAnimationBox ();
		},true);
        return null;
    }

    void OnDeactiveBoxEffect(System.Action callBack = null)
    {
        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        animationBox.gameObject.SetActive(false);
        volcanoParticle.SetActive(false);
        txtCoinQuantity.gameObject.SetActive(false);
        txtGemQuantity.gameObject.SetActive(false);
        volcanoParticle2.SetActive(true);

        // Both moves last 1.5 s and ignore the time scale; only the gem move's completion
        // continues the sequence, and the equal durations ensure the coins have landed too.
        coinEffectParent.transform.DOMove(TopBarMap.instance.imgCoin.transform.position, 1.5f, false).SetUpdate(true);
        gemEffectParent.transform.DOMove(TopBarMap.instance.imgGem.transform.position, 1.5f, false).SetUpdate(true).OnComplete(()=> {
            OnCreateGemQuantity();
            if (callBack != null)
            {
                callBack();
            }
        });
        UIIAPHandle.Instance.onSetAlphaPlay();
    }

    TweenCallback IEOnDeactiveBoxEffect()
    {
        OnDeactiveBoxEffect();
        return null;
    }

    void OnPauseAnimationBox()
    {
        animationBox.timeScale = 0.0f;
    }

    void OnCreateGemQuantity(System.Action callBack = null)
    {
        // One reward per group: coins only under the coin parent, gems only under the gem parent.
        OnCreateReward(coinEffectParent, coin, 0);
        OnCreateReward(gemEffectParent, 0, gem);
        if (callBack != null)
        {
            callBack();
        }
        DOVirtual.DelayedCall(1.5f, () => {
            OnHideAnimation();
        },true);
    }

    TweenCallback OnHideAnimation()
    {
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(false);
        }
        UIIAPHandle.Instance.onSetAlphaCompleted();
        SoundManager.instance.Sound_Complete_IAP();
        TopBarMap.instance.updateCoinGem();

        // The panel is deactivated right away, but this DOTween timer is not bound to the object,
        // so the music restore still fires 2 s later.
        DOVirtual.DelayedCall(2f, () => {
            onEnableMapSound();
        }, true);
        gameObject.SetActive(false);
        return null;
    }

    TweenCallback onEnableMapSound()
    {
        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        if (MapController.instance)
        {
            if (!MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.UnPause();
            }
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
        }
        else if (musicPaused)
        {
            BackgroudMusic.Intance.PlayMusic();
        }
        // Destroy is deferred to the end of the frame, so the flag reset and CheckShowIapAfter
        // below still run.
        TopBarMap.isUpdateTopBar = true;
        Destroy(gameObject);
        GameSupportUI.playingEffectIAP = false;
        IAPItem.CheckShowIapAfter();
        return null;
    }

    void OnCreateReward(GameObject parent, int coins, int gems)
    {
        // Spawned at world position (1,1,1), then reset to the parent's origin at unit scale so it
        // appears where the group landed.
        GameObject ogj = Instantiate(prefabReward, Vector3.one, Quaternion.identity, parent.transform);
        UIRewardIAP uIRewardIAP = ogj.GetComponent<UIRewardIAP>();
        ogj.transform.localPosition = Vector3.zero;
        ogj.transform.localScale = Vector3.one;
        uIRewardIAP.yPosition = 10;
        uIRewardIAP.onSetData(coins, gems);
    }

    public void onSetText(int coins, int gems)
    {
        coin = coins;
        gem = gems;
        // Concatenating with an empty string renders the number as decimal text, e.g. 250 becomes
        // "250".
        txtCoinQuantity.text = string.Empty + coin;
        txtGemQuantity.text = string.Empty + gem;
    }
}
