/*
 * Runs the decoration-mode HUD for whichever restaurant scene is loaded. OnEnable resets the
 * shared GameSetting percent counters, and Start, when GameSetting.isDecorate is set, swaps the
 * gameplay bar for the progress bar, map and upgrade buttons. The active restaurant is found by
 * checking a chain of FoodManage* singletons, and the first non-null one decides the claim key,
 * the scene to open, the level divisor and the idRestaurant used to read the gift-box row from
 * SQLite. UpdateStatusProcess turns the stored decoration level into a fill fraction, which gates
 * ClickBoxTopBar. ClickBoxTopBar saves the claim flag and spawns a reward popup, which CloseReward
 * later destroys.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameSupport;
using Mono.Data.Sqlite;
using System.Data;

public class UIDecorateControl : MonoBehaviour
{
    /// <summary>
    /// Opened by ConnectDB and closed again at the end of LoadGiftBox, so outside that call the
    /// connection is not open.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Reassigned on every OnEnable, so it points at the most recently enabled instance.
    /// </summary>
    public static UIDecorateControl instace;

    public GameObject topBar;
    public GameObject btnPause;
    public GameObject boostItem;
    public GameObject btnMap;
    public GameObject btnUpgrade;

    public GameObject objProcess;
    public Image imgProcess;
    /// <summary>
    /// Decoration level divided by the restaurant's maximum; for example, level 9 of 15 gives 0.6.
    /// </summary>
    float percentDecorate;

    public Image imgBox;
    /// <summary>
    /// These counts are filled from the GiftBoxDecorate row in LoadGiftBox and copied into the
    /// reward on claim; with no matching row they stay 0.
    /// </summary>
    int NumCoin;
    int NumGem;
    int NumLollipop;
    int NumIce;
    int NumServer;
    int NumX2;
    int NumPan;
    int NumTime;
    int NumHeart;
    [SerializeField]
    GameObject boxTopBar;
    [SerializeField]
    Text txtPercent;

    public GameObject BarCoinGem;
    public Text txtPercentCoin;
    public Text txtPercentGem;

    public GameObject menu;

    /// <summary>
    /// Runs on each enable, not once, so the percent counters restart from zero every time the HUD
    /// reappears.
    /// </summary>
    void OnEnable ()
    {
        instace = this;
        GameSetting.isLockAddPercent = false;
        GameSetting.PercentTotalCoin = 0;
        GameSetting.PercentTotalWisk = 0;
        GameSetting.WiskEarnDecorate = 0;
        GameSetting.countAddPercent = 0;

        if (!GameSetting.ScreenIpad ()) {
             
            // Applies when either screen dimension exceeds 1900 pixels.
            if (Screen.width > 1900 || Screen.height > 1900) {
                // Both corners get the same offset, so the panel keeps its anchor-defined
                // rectangle shifted by (-40, 105).
                boostItem.GetComponent<RectTransform> ().offsetMax = new Vector2 (-40, 105);
                boostItem.GetComponent<RectTransform> ().offsetMin = new Vector2 (-40, 105);
            }
        }
    }
     
    void Start () {
        if (GameSetting.isDecorate) {
            // SetKeyNewDay is only called once the tutorial key has been stored.
            if (PlayerPrefs.HasKey ("TutorialDecorate"))
                RecomentDecorate.SetKeyNewDay ();

            if (GameSetting.ScreenIpad ()) {
                BarCoinGem.transform.localPosition = new Vector3 (0, 100, 1);
                btnMap.transform.localPosition = new Vector3 (500, 105, 1);
                btnUpgrade.transform.localPosition = new Vector3 (-500, 105, 1);
            } else {
                BarCoinGem.transform.localPosition = new Vector3 (0, 0, 1);
            }
            BarCoinGem.SetActive (true);
            topBar.SetActive (false);
            btnPause.SetActive (false);
            boostItem.SetActive (false);

            objProcess.SetActive (true);
            btnMap.SetActive (true);
            btnUpgrade.SetActive (true);

            // The first non-null manager wins, and the gift box shows only while its claim key
            // reads 0, which is also what GetInt returns for an unset key.
            if (FoodManage.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_BURGER") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManager8.intance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_CAKE") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManage4.instance) {
                // The sushi restaurant also hides the menu in decorate mode.
                menu.SetActive (false);
                if (PlayerPrefs.GetInt ("KEY_CLAIM_SUSHI") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManage1.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_MEXICAN") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManage2.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_DONUT") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManager7.intance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_SUBWAY") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManager6.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_PIZZA") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManager5.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_SEAFOOD") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            } else if (FoodManager9.instance) {
                if (PlayerPrefs.GetInt ("KEY_CLAIM_CREAM") != 0)
                    boxTopBar.SetActive (false);
                else
                    boxTopBar.SetActive (true);
            }
        } else {
            BarCoinGem.SetActive (false);
        }
        // Input on the box starts disabled; UpdateStatusProcess re-enables it only when the bar is
        // full.
        boxTopBar.GetComponent<Image> ().raycastTarget = false;
        UpdateStatusProcess ();

        // Must run before LoadGiftBox because the query uses this id; if no manager exists, the
        // default of 1 stays.
        if (FoodManage.instance) {
            idRestaurant = 1;
        } else if (FoodManager8.intance) {
            idRestaurant = 2;
        } else if (FoodManage4.instance) {
            idRestaurant = 3;
        } else if (FoodManage1.instance) {
            idRestaurant = 4;
        } else if (FoodManage2.instance) {
            idRestaurant = 5;
        } else if (FoodManager7.intance) {
            idRestaurant = 6;
        } else if (FoodManager6.instance) {
            idRestaurant = 7;
        } else if (FoodManager5.instance) {
            idRestaurant = 8;
        } else if (FoodManager9.instance) {
            idRestaurant = 9;
        }
        // LoadGiftBox opens and closes its own connection here, once per Start.
        LoadGiftBox ();
        UpdatePercent ();

        // In endless levels the sushi restaurant hides the menu even outside decorate mode.
        if (GameSetting.isEndlessLv) {
            if (FoodManage4.instance)
                menu.SetActive (false);
        }
    }

    /// <summary>
    /// Reads the shared totals, so a PercentTotalCoin of 5 shows "+5%"; right after OnEnable both
    /// labels read "+0%".
    /// </summary>
    public void UpdatePercent ()
    {
        txtPercentCoin.text = "+" + GameSetting.PercentTotalCoin + "%";
        txtPercentGem.text = "+" + GameSetting.PercentTotalWisk + "%";
    }

    /// <summary>
    /// Ignored while the decoration tutorial runs; otherwise it opens scene index 2.
    /// </summary>
    public void ClickBackMap ()
    {
        if (TutorialDecorate.isTutorial) {
            return;
        }
        SoundManager.instance.SoundButtonClick ();
        loadingDay (transform.root, 0, 2);
    }

    /// <summary>
    /// Each restaurant maps to its own upgrade scene index, for example burger to 4 and cake to 6.
    /// </summary>
    public void ClickBtnUpgrade ()
    {
        if (TutorialDecorate.isTutorial) {
            return;
        }
        SoundManager.instance.SoundButtonClick ();
        if (FoodManage.instance) {
            loadingDay (transform.root, 0, 4);
        } else if (FoodManager8.intance) {
            loadingDay (transform.root, 0, 6);
        } else if (FoodManage4.instance) {
            loadingDay (transform.root, 0, 14);
        } else if (FoodManage1.instance) {
            loadingDay (transform.root, 0, 8);
        } else if (FoodManage2.instance) {
            loadingDay (transform.root, 0, 10);
        } else if (FoodManager7.intance) {
            loadingDay (transform.root, 0, 12);
        } else if (FoodManager6.instance) {
            loadingDay (transform.root, 0, 16);
        } else if (FoodManager5.instance) {
            loadingDay (transform.root, 0, 18);
        } else if (FoodManager9.instance) {
            loadingDay (transform.root, 0, 20);
        }
    }

    /// <summary>
    /// The transform and timeAnimation arguments are not used; only nextScene reaches
    /// GameSupportUI.OnLoadNextScene.
    /// </summary>
    public void loadingDay (Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene (nextScene);
    }

    public UIEffectHandle boxDecorateFull;

    public void ClickBoxTopBar ()
    {
        // Only a full bar lets the claim proceed, matching the raycastTarget gate set in
        // UpdateStatusProcess.
        if (imgProcess.fillAmount < 1)
            return;
        // The back key stays locked until CloseReward unlocks it when the popup is claimed.
        DataManager.OnLockBackKey();
        boxTopBar.SetActive (false);
        // The flag is written before the popup appears, so a later Start hides the box even if the
        // popup is never closed.
        if (FoodManage.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_BURGER", 1);
        } else if (FoodManage1.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_MEXICAN", 1);
        } else if (FoodManage2.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_DONUT", 1);
        } else if (FoodManage4.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_SUSHI", 1);
        } else if (FoodManager5.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_SEAFOOD", 1);
        } else if (FoodManager6.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_PIZZA", 1);
        } else if (FoodManager7.intance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_SUBWAY", 1);
        } else if (FoodManager8.intance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_CAKE", 1);
        } else if (FoodManager9.instance) {
            PlayerPrefs.SetInt ("KEY_CLAIM_CREAM", 1);
        }

        ModelReward rewardInfo = new ModelReward ();
        rewardInfo.coin = NumCoin;
        rewardInfo.whisk = NumGem;
        rewardInfo.boostIce = NumIce;
        rewardInfo.boostCake = NumLollipop;
        rewardInfo.boostServe = NumServer;
        rewardInfo.boostPan = NumPan;
        rewardInfo.boostX2 = NumX2;
        rewardInfo.boostTime = NumTime;
        // The heart count is scaled by 3600, so 2 becomes 7200.
        rewardInfo.infiniteHeart = NumHeart * 3600;
        // Kept in the box field so CloseReward can destroy this exact copy.
        box = Instantiate (boxDecorateFull.gameObject) as GameObject;
        box.transform.parent = transform;
        box.transform.localScale = Vector3.one;
        box.transform.localPosition = new Vector2 (0, -319);
        box.SetActive (true);
        box.GetComponent<UIEffectHandle> ().OnStartEffect (rewardInfo, 4, null, false);
        // The popup calls CloseReward when its reward is claimed, which destroys it and releases
        // the back key.
        box.GetComponent<UIEffectHandle> ().callBackClaim = CloseReward;
        boxTopBar.SetActive (false);
    }

    public void CloseReward ()
    {
        Destroy (box);
        DataManager.OnUnlockBackKey ();
    }

    /// <summary>
    /// Spawns the loading prefab under the object named Canvas, waits time seconds, starts the
    /// async load and hands it to LoadingAnimation, then yields each frame until it finishes.
    /// </summary>
    IEnumerator LoadNewScene (int time, int idScene)
    {
        GameObject loading = Instantiate (Resources.Load ("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find ("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;

        yield return new WaitForSeconds (time);
        AsyncOperation async = SceneManager.LoadSceneAsync (idScene);
        loading.GetComponentInChildren<LoadingAnimation> ().async = async;

        while (!async.isDone) {
            yield return null;
        }
    }

    /// <summary>
    /// Donut uses 12 as its maximum and the rest use 15; if no manager matches, the previous value
    /// is kept.
    /// </summary>
    public void UpdateStatusProcess ()
    {
        if (FoodManage.instance) {
            percentDecorate = DecorateBurgerData.GetLevelDecorate () / 15f;
        } else if (FoodManager8.intance) {
            percentDecorate = DecorateCakeData.GetLevelDecorate () / 15f;
        } else if (FoodManage4.instance) {
            percentDecorate = DecorateSushiData.GetLevelDecorate () / 15f;
        } else if (FoodManage1.instance) {
            percentDecorate = DecorateMexicanData.GetLevelDecorate () / 15f;
        } else if (FoodManage2.instance) {
            percentDecorate = DecorateDonutData.GetLevelDecorate () / 12f;
        } else if (FoodManager7.intance) {
            percentDecorate = DecorateSubwayData.GetLevelDecorate () / 15f;
        } else if (FoodManager6.instance) {
            percentDecorate = DecoratePizzaData.GetLevelDecorate () / 15f;
        } else if (FoodManager5.instance) {
            percentDecorate = DecorateSeafoodData.GetLevelDecorate () / 15f;
        } else if (FoodManager9.instance) {
            percentDecorate = DecorateCreamData.GetLevelDecorate () / 15f;
        }
        // The cast truncates, so level 7 of 15 (0.466…) shows "46%".
        txtPercent.text = (int)(percentDecorate * 100) + "%";
        imgProcess.fillAmount = percentDecorate;
        // The box only accepts clicks once the fill reaches 1.
        if (imgProcess.fillAmount < 1) {
            boxTopBar.GetComponent<Image> ().raycastTarget = false;
        } else
            boxTopBar.GetComponent<Image> ().raycastTarget = true;
    }

    /// <summary>
    /// Counts restaurants at or above their maximum level, using the same 15 or 12 thresholds as
    /// UpdateStatusProcess, so the result is between 0 and 9.
    /// </summary>
    public static int OnGetTotalDecorateDone ()
    {
        int total = 0;
        if (DecorateBurgerData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        if (DecorateCakeData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        if (DecorateSushiData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        if (DecorateMexicanData.GetLevelDecorate () >= 15) {
            total += 1;
        }

        if (DecorateDonutData.GetLevelDecorate () >= 12) {
            total += 1;
        }
        if (DecorateSubwayData.GetLevelDecorate () >= 15) {
            total += 1;
        }

        if (DecoratePizzaData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        if (DecorateSeafoodData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        if (DecorateCreamData.GetLevelDecorate () >= 15) {
            total += 1;
        }
        return total;
    }

    GameObject box;

    string path = string.Empty;

    /// <summary>
    /// Android uses persistentDataPath and other platforms use dataPath. If the file is missing, it
    /// is read out of the APK assets with WWW and written to disk.
    /// </summary>
    void ConnectDB ()
    {
        try {
            if (Application.platform == RuntimePlatform.Android) {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            } else {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            if (!System.IO.File.Exists (path)) {
                WWW w = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // The empty loop spins on this thread until the read completes.
                while (!w.isDone) {
                }
                System.IO.File.WriteAllBytes (path, w.bytes);
            }
            // A stored path in PATH_DATABASE1.1.1 is preferred, but only if that file exists.
            if (PlayerPrefs.HasKey ("PATH_DATABASE1.1.1") && System.IO.File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1.1.1"))) {
                _conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1.1.1"));
            } else {
                _conn = new SqliteConnection ("URI=file:" + path);
            }
            _conn.Open ();
        } catch (System.Exception ex) {
            Debug.Log (ex.ToString ());
        }
    }

    /// <summary>
    /// Default used when no restaurant manager is found in Start.
    /// </summary>
    int idRestaurant = 1;

    /// <summary>
    /// Columns 1 to 9 are read by position and column 0 is skipped. If several rows match, the last
    /// one wins.
    /// </summary>
    void LoadGiftBox ()
    {
        ConnectDB ();

        string cmd = "select * from GiftBoxDecorate where IdRestaurant=@idRestaurant";
        _cmd = new SqliteCommand (cmd, _conn);
        _cmd.Parameters.AddWithValue ("@idRestaurant", idRestaurant);
        _reader = _cmd.ExecuteReader ();
        while (_reader.Read ()) {
            NumCoin = _reader.GetInt32 (1);
            NumGem = _reader.GetInt32 (2);
            NumIce = _reader.GetInt32 (3);
            NumLollipop = _reader.GetInt32 (4);
            NumServer = _reader.GetInt32 (5);
            NumPan = _reader.GetInt32 (6);
            NumX2 = _reader.GetInt32 (7);
            NumTime = _reader.GetInt32 (8);
            NumHeart = _reader.GetInt32 (9);              
        }
        _reader.Close ();
        _conn.Close ();
    }

    public Image _leftCounter;
    public Image _rightCounter;
    public Image _table;
    public Image _flower;
    public Image _machine;

    public OpenDecorateDone _effect_decorate;

    /// <summary>
    /// The type is set before activation so the effect already has it when its object becomes
    /// active.
    /// </summary>
    public void RunEffectDecorateDone (Decorate_Type _type)
    {
        _effect_decorate._type_decorate = _type;
        _effect_decorate.gameObject.SetActive (true);
    }
}
