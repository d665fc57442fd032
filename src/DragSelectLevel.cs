/*
 * A level button on the map. A tap passes a chain of gates: tutorial dismissal, lock, hearts,
 * downloaded asset bundles for the level's range, and tutorial or progress popups. Only then does
 * it load the level's gameplay data and open the level screen. AutoClickLevel takes a shorter path
 * to the same GameSetting writes. OnSetIDRestaurant maps the level number to a restaurant id, and
 * two static helpers spawn popups under the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DragSelectLevel : MonoBehaviour
{
    /// <summary>
    /// Level number; it drives the bundle ranges, boost keys, saved-star lookup and restaurant id
    /// below.
    /// </summary>
    public int idLevel;
    /// <summary>
    /// Copied to GameSetting.Num_Class; values of 2 and up meet the tutorial-popup gates, and
    /// values of 4 and up skip the heart check in ClickButton.
    /// </summary>
    public int idClass;

    public int numberStar; // so sao dat duoc
    public Image imageButton; //image button
    public GameObject[] star; // image start

    public GameObject objCard; // image Card
    /// <summary>
    /// When false, the button does nothing unless GameSetting.unlock_aLl_level is set.
    /// </summary>
    public bool unlock;
    public int numberCard; //so the nhan duoc
    public AnimationButtonScale animButton;
    private static TweenCallback  bhu;

	void OnEnable ()
	{
	}
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            ClickButton();
        });

    }

    public void ClickButton()
    {
        // The map's timecount is reset before any gate, so even a tap on a locked level resets it.
        MapController.instance.timecount = 0;
        // Tutorial steps 1 and 2 end tutorial mode here, before the lock check, so tapping any
        // button finishes them.
        if (TutorialMap.isTutorialMap && TutorialMap.currentStep == 1)
        {
            TutorialMap.isTutorialMap = false;
            TutorialMap.instance.Tutorial[1].SetActive(false);
        }
        else if (TutorialMap.isTutorialMap && TutorialMap.currentStep == 2)
        {
            TutorialMap.isTutorialMap = false;
            TutorialMap.instance.FinishTutorial("TutorialMap2");
            TutorialMap.instance.Tutorial[2].SetActive(false);
        }
        
        // Locked buttons return before the click animation, so they give no visual feedback.
        if (!unlock && GameSetting.unlock_aLl_level == false)
        {
            return;
        }
        AnimationClick();
        // Running out of hearts blocks play only when the level isn't 0, the class is below 4 and
        // no infinite-heart mode is active. In that case the level and class are stored and the
        // buy-heart popup is shown.
        if (GameConstan.GetHeart() == 0 && idLevel!=0&&idClass<4&& TimerHeart.heartInfinite==GameSupport.HEART_INFINITE.NONE) //Het mang
        {
            GameConstan.whenNoheart = true;
            GameConstan.LevelUnlockWhenNoHeart = idLevel;
            GameSetting.Num_Class = idClass;
            TopBarMap.instance.buyHeart.SetActive(true);

        }
        else
        {
          // Saved download progress; each bundle block below compares it with its own threshold N,
          // from 1 to 6.
          int keyDownloadAsset =  PlayerPrefsX.GetInt("keyDownloadAsset");
            // Every bundle block has this shape. If the level's bundle isn't loaded and the key is
            // at least N, a wait popup appears; when the matching isRead flag is set, the flag is
            // cleared, the key drops to N-1, Unity's cache is cleared and the download check
            // restarts. Below N, a missing verified connection shows the need-internet popup;
            // otherwise a check starts unless one is running. Each block returns, so the level
            // stays closed until its bundle is non-null.
            if (idLevel >=16&&idLevel<41&&GameSetting.bundleCakeShop==null)
            {
                 
                if (keyDownloadAsset>=1)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadCakeShop == true)
                    {
                        DownloadAsset.isReadCakeShop = false;
                        PlayerPrefs.SetInt("keyDownloadAsset", 0);
                        // Caching.ClearCache empties Unity's cached asset bundles, so the check
                        // that follows starts from an empty cache.
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }
                    
                    if (SkeletonIRVExample.isNetVerified())
                    {
                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }
                        
                    }
                }
                
                return;
            }
            // Example: idLevel 50 with bundleMexican null and key 1 fails the test 1 >= 2. It goes
            // to the network branch and starts a download if online.
            if (idLevel >= 41 && idLevel < 71&&GameSetting.bundleMexican==null)
            {
                
                if (keyDownloadAsset >= 2)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadMexican == true)
                    {
                        DownloadAsset.isReadMexican = false;
                        PlayerPrefs.SetInt("keyDownloadAsset", 1);
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }

                    if (SkeletonIRVExample.isNetVerified())
                    {

                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }
                    }
                }

                return;
            }
            if (idLevel >= 71 && idLevel < 101 && GameSetting.bundleDonut == null)
            {
               
                if (keyDownloadAsset >= 3)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadDonut == true)
                    {
                        DownloadAsset.isReadDonut = false;
                        PlayerPrefs.SetInt("keyDownloadAsset", 2);
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }

                    if (SkeletonIRVExample.isNetVerified())
                    {
                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }
                    }
                }

                return;
            }
            if (idLevel >= 101 && idLevel < 131 && GameSetting.bundleSubway == null)
            {
               
                if (keyDownloadAsset >= 4)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadSubway == true)
                    {
                        DownloadAsset.isReadSubway = false;
                        PlayerPrefs.SetInt("keyDownloadAsset", 3);
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }

                    if (SkeletonIRVExample.isNetVerified())
                    {

                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }
                    }

                }
                return;
            }
            // Levels 131 to 190 have no bundle block. This test has no upper bound, so a level of
            // 221 or more with bundleSeafood null takes this block first. The cream block is
            // reached only once the seafood bundle is loaded.
            if (idLevel >= 191 && GameSetting.bundleSeafood == null)
            {
                if (keyDownloadAsset >= 5)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadSeafood == true)
                    {
                        DownloadAsset.isReadSeafood = false;

                        PlayerPrefs.SetInt("keyDownloadAsset", 4);
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }

                    if (SkeletonIRVExample.isNetVerified())
                    {

                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }
                    }

                }
                return;
            }
            if (idLevel >= 221 && GameSetting.bundleCream == null)
            {
                if (keyDownloadAsset >= 6)
                {
                    ShowPopupWaitData();
                    if (DownloadAsset.isReadCream == true)
                    {
                        DownloadAsset.isReadCream = false;
                        PlayerPrefs.SetInt("keyDownloadAsset", 5);
                        Caching.ClearCache();
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                else
                {
                    if (!SkeletonIRVExample.isNetVerified())
                    {
                        ShowPopupNeedIE();
                    }

                    if (SkeletonIRVExample.isNetVerified())
                    {

                        if (!DownloadAsset.isDownloading)
                        {
                            DownloadAsset.instance.CheckDownloadAsset();
                        }

                    }

                }
                return;
            }


            // Reaching here means the level's bundle is loaded or the level is outside every
            // bundle range. GameSetting is written before the popup gates, so those gates still
            // leave Num_Levels, Num_Class and NumCard set to this button.
            SoundManager.instance.SoundButtonClick();
            GameSetting.Num_Levels = idLevel;
            GameSetting.Num_Class = idClass;
            GameSetting.NumCard = numberCard;
            // Levels up to 15 with class 2 or more stay behind the ShowComplete15level popup until
            // LevelUp15 is nonzero, unless all levels are unlocked.
            if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && GameSetting.unlock_aLl_level == false && idClass>=2)
            {
                CanvasPopupMap.intance.ShowComplete15level();
                return;
            }
            // These two gates ignore unlock_aLl_level: class 2 or 3 needs the TutorialEnterStar1
            // key, and class 3 also needs TutorialEnterStar2.
            if (idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
            {
                CanvasPopupMap.intance.ShowComplete15level();
                return;
            }
            if (idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
            {
                CanvasPopupMap.intance.ShowComplete15level();
                return;
            }

            //full neu co the full neu so level dat 3 sao
            int getStarLevel = PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels);
            // A saved value of 3 or more under "LevelUp" plus the level number shows popupNotJob
            // instead of opening the level.
            if (getStarLevel >= 3)
            {
                MapController.instance.popupNotJob.SetActive(true);
            }
            else
            {
                // Levels 12, 6 and 19 each set their own startBoost key to 1; other levels set
                // none.
                if (GameSetting.Num_Levels == 12)
                {
                    PlayerPrefs.SetInt("startBoost1", 1); //boost bang bap rang
                }

                else if (GameSetting.Num_Levels == 6)
                {
                    PlayerPrefs.SetInt("startBoost2", 1); // boost khoai tay chien
                }
                else if (GameSetting.Num_Levels == 19)
                {
                    PlayerPrefs.SetInt("startBoost3", 1);
                }


                LoadData.instance.LoadInfoGameplay(idLevel);
                // The level screen opens 0.3 s later through Invoke, after LoadInfoGameplay has
                // already run.
                Invoke("ShowLevelScreen", 0.3f);


                // Cook times are computed and saved only when their keys are missing or hold 0. A
                // stored nonzero value is left as it is, and GameSetting.TimeHotdog and TimeBurger
                // are not assigned here.
                if (!PlayerPrefs.HasKey("TimeHotdog") || PlayerPrefs.GetInt("TimeHotdog") == 0)
                {
                    GameSetting.TimeHotdog = LoadData.instance.TimerCook(2, 1);
                    PlayerPrefs.SetInt("TimeHotdog", GameSetting.TimeHotdog);
                }
                if (!PlayerPrefs.HasKey("TimeBurger") || PlayerPrefs.GetInt("TimeBurger") == 0)
                {
                    GameSetting.TimeBurger = LoadData.instance.TimerCook(1, 1);
                    PlayerPrefs.SetInt("TimeBurger", GameSetting.TimeBurger);
                }
                OnSetIDRestaurant();
            }
        }
        
       
    }

    void ShowLevelScreen()
    {
        MapController.instance.levelScreen.SetActive(true);
    }

    /// <summary>
    /// Opens a level without a tap. Unlike ClickButton, it has no bundle, star or tutorial-key
    /// gates and no level-0 or class exemption from the heart check. It also opens the level screen
    /// at once.
    /// </summary>
    public void AutoClickLevel()
    {
        // While the heart animation plays, nothing happens until the TutorialSubHeart key exists.
        if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
        {
            return;
        }
            if (!unlock && GameSetting.unlock_aLl_level == false)
        {
            return;
        }
        SoundManager.instance.SoundButtonClick();
        // When out of hearts, the buy-heart popup is shown, and a running map tutorial is switched
        // off and hidden.
        if (GameConstan.GetHeart() == 0 && TimerHeart.heartInfinite == GameSupport.HEART_INFINITE.NONE) //Het mang
        {
            TopBarMap.instance.buyHeart.SetActive(true);
            GameSetting.Num_Class = idClass;
            if (TutorialMap.isTutorialMap)
            {
                TutorialMap.isTutorialMap = false;
                    TutorialMap.instance.gameObject.SetActive(false);
            }

        }
        else
        {
            // Here the level-15 gate returns silently, with no popup and no GameSetting writes.
            if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && GameSetting.unlock_aLl_level == false && idClass >=2)
            {
                return;
            }
            GameSetting.Num_Levels = idLevel;
            GameSetting.NumCard = numberCard;
            GameSetting.Num_Class = idClass;


            if (GameSetting.Num_Levels == 12)
            {
                PlayerPrefs.SetInt("startBoost1", 1); //boost bang bap rang

            }
            else if (GameSetting.Num_Levels == 6)
            {
                PlayerPrefs.SetInt("startBoost2", 1); // boost khoai tay chien

            }
            else if (GameSetting.Num_Levels == 19)
            {
                PlayerPrefs.SetInt("startBoost3", 1);

            }
		  	    LoadData.instance.LoadInfoGameplay(idLevel);
                MapController.instance.levelScreen.SetActive(true);
			    OnSetIDRestaurant();
           
        }
    }
	/// <summary>
	/// Ids follow level bands but don't ascend: 1–15 → 1, 16–40 → 2, 41–70 → 4, 71–100 → 5, 101–130
	/// → 6, 131–160 → 3, 161–190 → 7, 191–220 → 8, then 9. For example, level 150 gives 3.
	/// </summary>
	private void OnSetIDRestaurant(){
		if (GameSetting.Num_Levels < 16) {
			GameSetting.idRestaurant = 1;
		} else if (GameSetting.Num_Levels < 41) {
			GameSetting.idRestaurant = 2;
		} else if (GameSetting.Num_Levels < 71) {
			GameSetting.idRestaurant = 4;
		} else if (GameSetting.Num_Levels < 101) {
			GameSetting.idRestaurant = 5;
		} else if (GameSetting.Num_Levels < 131) {
			GameSetting.idRestaurant = 6;
		} else if (GameSetting.Num_Levels < 161) {
			GameSetting.idRestaurant = 3;
		} else if (GameSetting.Num_Levels < 191) {
			GameSetting.idRestaurant = 7;
		} else if (GameSetting.Num_Levels < 221) {
			GameSetting.idRestaurant = 8;
		} else {
			GameSetting.idRestaurant = 9;
		}
	}
    /// <summary>
    /// Each call instantiates a fresh copy from Resources and needs an active object named "Canvas"
    /// in the scene.
    /// </summary>
    public static void ShowPopupNeedIE()
    {

        GameObject popupLevelScteen = Instantiate(Resources.Load("Prefab/Map/PopudNeeddIE")) as GameObject;
        // Setting transform.parent keeps the world transform, so local position and scale are
        // reset right after to centre the popup at unit scale.
        popupLevelScteen.transform.parent = GameObject.Find("Canvas").transform;
        popupLevelScteen.transform.localPosition = Vector3.zero;
        popupLevelScteen.transform.localScale = Vector3.one;
        popupLevelScteen.SetActive(true);
    }


    public static void ShowPopupWaitData()
    {
        GameObject popupLevelScteen = Instantiate(Resources.Load("Prefab/Map/PopudLoadData")) as GameObject;
        popupLevelScteen.transform.parent = GameObject.Find("Canvas").transform;
        popupLevelScteen.transform.localPosition = Vector3.zero;
        popupLevelScteen.transform.localScale = Vector3.one;
        popupLevelScteen.SetActive(true);
    }

    /// <summary>
    /// A damped bounce through scales 0.75, 1.1, 0.95, 1.05, 0.97, 1.03, 0.98 and finally 1, about
    /// 0.66 s in total. SetUpdate(true) runs each tween on unscaled time, so it plays even when
    /// Time.timeScale is 0.
    /// </summary>
    void AnimationClick()
    {
        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(0.95f, 0.95f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.09f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(0.97f, 0.97f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(1.03f, 1.03f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(0.98f, 0.98f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    transform.DOScale(new Vector3(1, 1, 1), 0.05f).SetUpdate(true).OnComplete(() =>
                                    {

                                    });
                                });
                            });
                        });
                    });
                });
            }); ;
        });
    }
}
