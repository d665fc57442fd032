/*
 * Runs the endless-mode game-over panel. Enabling it pauses the game and music and fills in the
 * coins earned, the gems earned and the price to continue. It also shows one of three icons chosen
 * by GameLost.erroEndless and stores a new high score for the current level. The player can pay
 * the price to resume, which for erroEndless 1 also empties every round and square pan. The player
 * can instead go back to the map, which banks the run's coins and loads scene 2 behind a loading
 * prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLostEndless : MonoBehaviour
{
    /// <summary>
    /// Set to whichever instance of this panel was most recently enabled.
    /// </summary>
    public static GameLostEndless intance;

    [SerializeField] AudioSource audio;

    [SerializeField] Text txtEarnedCoin, txtEarnedGem, txtBuyCoin, txtBuyCoinAfter, txtLostGem, txtLostGem1;

    [SerializeField] GameObject iconFire, iconAngry, iconBin;

    [SerializeField] GameObject backMapEl;

    private int numberCoin;

    /// <summary>
    /// Cached GameManage, found on first use through the object tagged GameController and reused
    /// after that.
    /// </summary>
    protected GameManage _manage;
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }

            return _manage;
        }
    }

    void OnEnable()
    {
        intance = this;
        BackgroudMusic.Intance.PauseMusic();
        audio.volume = SettingSoundMusic.volumSound;
        // The price is recomputed on every enable, and because CaculateNumCoin can double the
        // stored price, each enable may raise it.
        numberCoin = CaculateNumCoin(GameSetting.numCusDone);
        // Freezing time stops scaled-time gameplay until ButtonBuy or BackMap sets the scale back
        // to 1.
        Time.timeScale = 0;
        GameSetting._gameState = GameSetting.GameState.isPause;
        txtEarnedCoin.text = GameSetting.Current_Coins + "";
        txtEarnedGem.text = CaculateGemEarn(GameSetting.numCusDone) + "";
        txtBuyCoin.text = numberCoin + "";
        // Exactly one of the three icons ends up active: 1 shows iconFire, 2 shows iconBin, and
        // any other value shows iconAngry.
        if (GameLost.erroEndless == 1)
        {
            iconFire.SetActive(true);
            iconAngry.SetActive(false);
            iconBin.SetActive(false);
        }
        else if (GameLost.erroEndless == 2)
        {
            iconFire.SetActive(false);
            iconAngry.SetActive(false);
            iconBin.SetActive(true);
        }
        else
        {
            iconFire.SetActive(false);
            iconAngry.SetActive(true);
            iconBin.SetActive(false);
        }

        backMapEl.SetActive(false);

        if (GameSetting.Current_Coins > PlayerPrefsX.GetInt("highScoreLevel" + GameSetting.Num_Levels, 0))
        {
            PlayerPrefs.SetInt("highScoreLevel" + GameSetting.Num_Levels, GameSetting.Current_Coins);
        }
    }

    void Start()
    {
    }

    public void ButtonBuy()
    {
        // Compares the player's coin balance with the price; if the balance is short, BuyCoin runs
        // instead of resuming.
        if (GameConstan.GetCoin() >= numberCoin)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            gameObject.SetActive(false);
            GameConstan.AddCoin(-numberCoin, true);
            UnityAnalyticsManager.Coin_spending(numberCoin);
            Time.timeScale = 1;
            BackgroudMusic.Intance.PlayMusic();
            // Only for erroEndless 1, each pan is reset: its clock is hidden, its state entry set
            // to 0, its DragButton flags cleared, and the children of its Meat or Sausage holder
            // destroyed with the holder hidden, so play resumes with empty pans.
            if (GameLost.erroEndless == 1)
            {
                GameSetting.hasBurn = false;
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    Manage.Clock_Round[i].SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + i] = 0;
                    var dragRound = Manage.Round_Pan[i].GetComponent<DragButton>();
                    dragRound.burn = false;
                    dragRound.MeatCompletel = false;

                    foreach (Transform trans in dragRound.transform.Find("Meat"))
                    {
                        Destroy(trans.gameObject);
                    }

                    dragRound.transform.Find("Meat").gameObject.SetActive(false);
                }

                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    Manage.Clock_Square[i].SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + i] = 0;
                    var dragSquare = Manage.Square_Pan[i].GetComponent<DragButton>();
                    dragSquare.burn = false;
                    dragSquare.SucsageComplete = false;
                    dragSquare.transform.Find("Sausage").gameObject.SetActive(false);

                    foreach (Transform trans in dragSquare.transform.Find("Sausage"))
                    {
                        Destroy(trans.gameObject);
                    }
                }
            }
        }
        else
        {
            BuyCoin();
        }
    }

    public void ButtonBackMap()
    {
        BackMap();
    }

    public void BackMap()
    {
        // Records the lost endless run both in PlayerPrefs and in GameConstan, then credits the
        // run's coins to the player's balance.
        PlayerPrefs.SetInt("LostEndlessLV", 1);
        GameConstan.LostEndlessLV = true;
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        // Time must run again before the coroutine starts, because WaitForSeconds counts scaled
        // time and would never finish at timeScale 0.
        Time.timeScale = 1;
        loadingDay(this.transform.root, 0, 2);
    }

    /// <summary>
    /// Computes the price to continue. A numBuyEl of 0 is treated as 1. At 1 the price is reset to
    /// Coin1Endless for up to 50 customers or to Coin2Endless above that. At any other value the
    /// stored price is doubled, for example 100 becoming 200. The result is kept in
    /// GameSetting.numCoiBuyEl.
    /// </summary>
    private int CaculateNumCoin(int numCus)
    {
        if (GameSetting.numBuyEl == 0)
        {
            GameSetting.numBuyEl = 1;
        }
        if (numCus <= 50)
        {
            if (GameSetting.numBuyEl == 1)
            {
                GameSetting.numCoiBuyEl = GameSetting.Coin1Endless;
            }
            else
            {
                GameSetting.numCoiBuyEl *= 2;
            }
        }
        else
        {
            if (GameSetting.numBuyEl == 1)
            {
                GameSetting.numCoiBuyEl = GameSetting.Coin2Endless;
            }
            else
            {
                GameSetting.numCoiBuyEl *= 2;
            }
        }

        return GameSetting.numCoiBuyEl;
    }

    public void BuyCoin()
    {
        // Opens the coin shop popup only when HasInternet reports a connection; otherwise the
        // no-internet popup is shown.
        if (SkeletonIRVExample.HasInternet())
        {
            GameManage.instance.coinsPopupShow();
        }
        else
            GameSetting.showNoInternetPopup();
    }

    /// <summary>
    /// Counts whole groups of 25 customers. Under 3 groups gives 0, 3 gives 1 and 4 gives 2. From 5
    /// groups on the result is 2*groups-7, so 150 customers (6 groups) give 5.
    /// </summary>
    private int CaculateGemEl(int numCus)
    {
        int groupsOf25 = numCus / 25;
        if (groupsOf25 < 3)
        {
            return 0;
        }
        else if (groupsOf25 < 4)
        {
            return 1;
        }
        else if (groupsOf25 < 5)
        {
            return 2;
        }
        else return (2 * groupsOf25 - 7);
    }

    /// <summary>
    /// Uses g = numCus/25. For g from 2 to 4 the result is Gem1Endless*(g-1), so 80 customers (g =
    /// 3) give twice Gem1Endless. For g above 4 it is (g-4)*Gem2Endless minus 3*Gem1Endless, so 130
    /// customers give Gem2Endless-3*Gem1Endless. Under 50 customers gives 0.
    /// </summary>
    private int CaculateGemEarn(int numCus)
    {
        int groupsOf25 = numCus / 25;
        if (groupsOf25 >= 2 && groupsOf25 <= 4)
        {
            return GameSetting.Gem1Endless * (groupsOf25 - 1);
        }
        else if (groupsOf25 > 4)
        {
            return (groupsOf25 - 4) * GameSetting.Gem2Endless - GameSetting.Gem1Endless * 3;
        }

        return 0;
    }

    /// <summary>
    /// Three tiers: under 25 customers gives 0, 25 to 124 gives Gem1Endless, and 125 and up gives
    /// Gem2Endless.
    /// </summary>
    private int CaculateLostGem(int numCus)
    {
        if (numCus < 25)
        {
            return 0;
        }
        else if (numCus < 125)
        {
            return GameSetting.Gem1Endless;
        }
        return GameSetting.Gem2Endless;
    }

    IEnumerator LoadNewScene(int time, int idScene)
    {

        // Loads the loading prefab from Resources and places it at the centre of the object named
        // Canvas, at unit scale.
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        // The LoadingAnimation child receives the async operation, and the coroutine then yields
        // each frame until the scene load completes.
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts LoadNewScene on this component, which waits timeAnimation seconds and then loads the
    /// scene at index nextScene.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
    }
}
