/*
 * Plays the full-screen reward effect after an in-app purchase. OnPlayEffect dims the screen with
 * the bottom overlay and, after a delay, spawns a gem, coin or combined counter under
 * parentEffect. DesestroyEffect later tears that effect down and restores the current scene.
 * GameSupportUI.playingEffectIAP stays true between those two calls. Every tween here runs on
 * unscaled time, so the effect plays even while the game is paused.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameSupport;
public class UIIAPHandle : MonoBehaviour {
    /// <summary>
    /// Only the first instance to wake sets this; later instances leave it pointing at the first.
    /// </summary>
    public static UIIAPHandle Instance = null;

    [SerializeField] GameObject prefabUIEffectHandle; 
    [SerializeField] Image overlayTop;
    [SerializeField] Image overlayBottom;
    [SerializeField] GameObject prefabEffectGem;
    [SerializeField] GameObject prefabEffectCoin;
    [SerializeField] GameObject prefabEffectCoinGem;
    [SerializeField] GameObject parentEffect;

    private UIEffectGem uiEffectGem;
    private UIEffectCoinIAP uiEffectCoinIAP;
    private UIEffectCoinGem uiEFfectCoinGem;

    /// <summary>
    /// Holds the delayed call from OnPlayEffect so that OnDisable and DesestroyEffect can kill it.
    /// </summary>
    private Tween tween;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        // The dimming overlay starts hidden; OnPlayEffect shows it, and DesestroyEffect or
        // onSetAlphaCompleted hides it again.
        overlayBottom.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        tween.Kill(true);
    }

    public void OnPlayEffect(int coin,int gem)
    {
        GameSupportUI.playingEffectIAP = true;
        overlayBottom.gameObject.SetActive(true);
        // Starts from alpha 0 so the one-second fade to 0.8 always begins transparent, even if an
        // earlier run left the overlay dark.
        GameConstan.OnSetAlpha(overlayBottom,0);
        overlayBottom.DOFade(0.8f, 1f).SetUpdate(true).OnComplete(()=> {
        } );

        // The effect spawns at 0.8 s, slightly before the overlay fade ends at 1 s; the true
        // argument makes the delay ignore Time.timeScale.
        tween=DOVirtual.DelayedCall(0.8f, () =>{
            OnCreateEffectGem(coin, gem);
        }, true);
    }

    public void onSetAlphaPlay()
    {
        overlayBottom.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(()=> {
        });
        overlayTop.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() => {
        });
    }

    public void onSetAlphaCompleted()
    {
        // Waits 1 s, brings the top overlay back to 0.8 alpha, and only then hides the bottom
        // overlay.
        overlayTop.DOFade(0.8f, 0.5f).SetUpdate(true).SetDelay(1f).OnComplete(() => {
            overlayBottom.gameObject.SetActive(false);
        });        
    }

    /// <summary>
    /// Picks the prefab by which amount is zero: (0, 50) gives the gem effect, (100, 0) the coin
    /// effect and (100, 50) the combined one; (0, 0) falls into the gem branch with 0.
    /// </summary>
    void OnCreateEffectGem(int coin, int gem = 0)
    {
        GameObject ogj = null;
        if (coin == 0)
        {
            ogj = Instantiate(prefabEffectGem, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEffectGem = ogj.GetComponent<UIEffectGem>();            
            uiEffectGem.onSetText(gem);
        }
        else if (gem == 0)
        {
            ogj = Instantiate(prefabEffectCoin, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEffectCoinIAP = ogj.GetComponent<UIEffectCoinIAP>();
            uiEffectCoinIAP.onSetText(coin);
        }
        else
        {
            ogj = Instantiate(prefabEffectCoinGem, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEFfectCoinGem = ogj.GetComponent<UIEffectCoinGem>();
            uiEFfectCoinGem.onSetText(coin,gem);
        }

        // Instantiate placed the object at world position (1,1,1), so resetting its local scale
        // and position centres it on parentEffect.
        ogj.transform.localScale = Vector3.one;
        ogj.transform.localPosition = Vector3.zero;
    }

    public void DesestroyEffect()
    {
        GameSupportUI.playingEffectIAP = false;
        // Only one of the map or upgrade branches runs, chosen by which singleton exists; map
        // audio is unpaused only if it is not already playing.
        if (MapController.instance)
        {
            TopBarMap.instance.updateCoinGem();
            if (!MapController.instance.audioMap.isPlaying)
            {
                MapController.instance.audioMap.UnPause();
            }
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
            TopBarMap.instance.updateCoinGem();
        }

        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
        tween.Kill(true);
        // Removes just the first child, which is the effect from OnCreateEffectGem when only one
        // has been spawned.
        if (parentEffect.transform.childCount > 0)
        {
            Destroy(parentEffect.transform.GetChild(0).gameObject);
        }
        overlayBottom.gameObject.SetActive(false);
        IAPItem.CheckShowIapAfter();
    }

    public void OnPlayEffectGiftBox(ModelReward modelReward)
    {
        GameObject obj = Instantiate(prefabUIEffectHandle, transform);
        UIEffectHandle uiEffectHandle = obj.GetComponent<UIEffectHandle>();
        uiEffectHandle.transform.localPosition = Vector3.zero;
        uiEffectHandle.transform.localRotation = Quaternion.identity;
        uiEffectHandle.transform.localScale = Vector3.one;
        uiEffectHandle.gameObject.SetActive(true);
        // Cleanup is left to the effect: once it invokes callBackClaim, the spawned object
        // destroys itself.
        uiEffectHandle.OnStartEffect(modelReward,7, null,true);
        uiEffectHandle.callBackClaim = () => {
            Destroy(uiEffectHandle.gameObject);
        };
    }
}
