/*
 * Runs the in-game pause panel. Enabling the panel sets the game state to paused, stops the music,
 * shows a dark overlay and grows the resume and map buttons in with a two-stage tween. After the
 * map button's first stage ends, an interstitial ad may show. From the panel the player resumes,
 * restarts the current level by loading its world scene, or leaves for the map. Boosts picked
 * during the pause are carried by the static isUsedFromPause flags on the boost classes and by the
 * GameConstan flags. Resuming applies them, and leaving for the map clears them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
public class PauseGameControll : MonoBehaviour {

	
    public Text titleLevel;

    [SerializeField]
    private GameObject btnReset;
    [SerializeField]
    private GameObject btnToMap;
    [SerializeField]
    private GameObject btnResume;
    /// <summary>
    /// Static, so it is shared by every instance and other scripts can read it without a reference
    /// to the panel.
    /// </summary>
    public static bool inPauseGame = false;
    public Image imgBlack;
	void OnEnable () {
        GameSetting._gameState = GameSetting.GameState.isPause;
        transform.localScale = Vector3.one;
        BackgroudMusic.Intance.PauseMusic();
        //Mài không hiện giả button khi mới bật pause
        btnToMap.transform.localScale = Vector3.zero;
        btnResume.transform.localScale = Vector3.zero;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
		// ShowButton tweens from the buttons' current scale, which is why both were set to zero
		// above. Its tweens use SetUpdate(true), so they play on unscaled time even when
		// Time.timeScale is zero.
		ShowButton ();
        inPauseGame = true;
	}

    void Start()
    {
        // Loads the pause interstitial when the panel first starts, so ShowAds has one ready
        // later.
        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.Pause);
    }

	//Tiep tuc
	public void ContinusGame(){
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        // The close tween also runs on unscaled time and disables the panel only when it finishes,
        // so OnEnable runs again the next time the panel opens.
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(()=> this.gameObject.SetActive(false));
        SoundManager.instance.SoundButtonClick();
        // Boosts chosen while paused are applied only here, on resume; ClickBackMap resets the
        // same flags instead.
        if (NotFireBoost.isUsedFromPause)
        {
            GameManage.instance.UseBoostNotFire();
        }
        if (BoostDoubleCoin.isUsedFromPause)
        {
            GameManage.instance.UseBoostDoubleCoin();
        }
        if (BoostFastCook.isUsedFromPause)
        {
            GameManage.instance.UseBoostFastCook();
        }
    }
    //Toi man choi do
    public void ResetGame(){
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
        LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
        // Picks the world scene by level band: below 16 gives 3, 16–40 gives 5, 41–70 gives 7,
        // 71–100 gives 9, 101–130 gives 11, 131–160 gives 13, and anything higher gives 15. For
        // example, Num_Levels 45 fails the first two tests and matches 41–70, so scene 7 loads; a
        // level of 0 or less falls into scene 3.
        if (GameSetting.Num_Levels<16)
        {
            SceneManager.LoadScene(3);// chơi lại màn chơi ở level =1
        }else if (GameSetting.Num_Levels < 41&&GameSetting.Num_Levels>=16)
        {
            SceneManager.LoadScene(5);// chơi lại màn chơi ở level =2
        }else if (GameSetting.Num_Levels < 71 && GameSetting.Num_Levels >= 41)
        {
            SceneManager.LoadScene(7);// chơi lại màn chơi ở level =3
        }
        else if (GameSetting.Num_Levels < 101 && GameSetting.Num_Levels >= 71)
        {
            SceneManager.LoadScene(9);// chơi lại màn chơi ở level =4
        }
        else if (GameSetting.Num_Levels < 131 && GameSetting.Num_Levels >= 101)
        {
            SceneManager.LoadScene(11);// chơi lại màn chơi ở level =5
        }
        else if (GameSetting.Num_Levels < 161 && GameSetting.Num_Levels >= 131)
        {
            SceneManager.LoadScene(13);// chơi lại màn chơi ở level =6
        }
        else
        {
            SceneManager.LoadScene(15);// chơi lại màn chơi ở level =7
        }
        // SceneManager.LoadScene completes on the next frame, so the click sound and boost resets
        // below still run in this call.
        SoundManager.instance.SoundButtonClick();
        //=======Boost============
        if (GameConstan.notFire)
        {
            // Active boost flags are cleared so the restarted level begins without them.
            GameConstan.notFire = false;
        }
        if (GameConstan.doubleCoin)
        {
           GameConstan.doubleCoin = false;
        }
        if (GameConstan.fastCooking)
        {
           GameConstan.fastCooking = false;
        }
    }
    public void BackWorldMap() {
        Time.timeScale = 1f;
		// Going back to the map costs one heart, and the heart animation is switched on unless
		// infinite hearts are active.
		TimerHeart.Sub_1Heart ();
		HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart ();
        // When no "Levels" key has been saved yet, it is seeded with 1 before the map loads; both
        // branches load scene 2.
        if (!PlayerPrefs.HasKey("Levels"))
        {
            PlayerPrefs.SetInt("Levels", 1);
            GameSetting.Num_Levels = 1;
            loadingDay(transform.root, 0, 2);
        }
        else
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
            loadingDay(transform.root, 0, 2);
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Hides this panel and hands off to a confirmation popup: the lost-heart prompt in normal
    /// levels, or the quit prompt in endless mode.
    /// </summary>
    public void ClickBackMap() {
        gameObject.SetActive (false);
        transform.localScale = Vector3.zero;
        if (!GameSetting.isEndlessLv) {
            GameSetting.ShowLostHeart ();
			
        } else {
            EndlessManager.instance.ShowPopupQuitEndless ();
        }
        SoundManager.instance.SoundButtonClick();
        //=======Boost============
        if (NotFireBoost.isUsedFromPause)
        {
            // Unlike ContinusGame, this path discards boosts picked during the pause, resetting
            // both the pending flag and the matching active GameConstan flag.
            NotFireBoost.isUsedFromPause = false;
            GameConstan.notFire = false;
        }
        if (BoostDoubleCoin.isUsedFromPause)
        {
            BoostDoubleCoin.isUsedFromPause = false;
            GameConstan.doubleCoin = false;
        }
        if (BoostFastCook.isUsedFromPause)
        {
            BoostFastCook.isUsedFromPause = false;
            GameConstan.fastCooking = false;
        }


    }
    /// <summary>
    /// Puts a loading prefab from Resources under the object named "Canvas", waits time seconds,
    /// then starts the async load, hands the operation to the prefab's LoadingAnimation and yields
    /// each frame until loading is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent =  GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        // Start an asynchronous operation to load the scene.
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only nextScene is used; the transform and timeAnimation arguments are ignored, and loading
    /// goes through GameSupportUI.OnLoadNextScene.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
	}

	void ShowButton(){
		// Each button grows to startScale with an OutBack ease over timeStart, then settles to
		// realScale over timeStart2.
		btnResume.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
			btnResume.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
		});
		btnToMap.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
			btnToMap.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            // The ad check waits until the map button's first stage ends, so the buttons are
            // already on screen when an ad appears.
            ShowAds();
		});
	}

    private void ShowAds()
    {
        // GetString returns its default when "AdsOnPause" was never saved, and that default does
        // not equal "ON", so no ad shows.
        string Result = PlayerPrefs.GetString("AdsOnPause");
        if (Result == "ON")
        {
            AdsController.instance.ShowAdMobInter(AdsController.AdLocation.Pause);
        }
    }
}
