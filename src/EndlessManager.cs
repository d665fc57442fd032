using GameSupport;
using UnityEngine;

// The endless run in a restaurant's game scene: the stage bar at the start, each stage reached, the mistake that
// ends the run (FxError) and the finish and quit popups.
public class EndlessManager : MonoBehaviour
{
    public static EndlessManager instance;
    public GameObject FxError;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (GameSetting.isEndlessLv)
        {
            SupportEndless.LevelEndless = 0;
            TopBar.instance.SetStageEndlessStart();
        }
    }

    public void LevelUp(int newLevel)
    {
        TopBar.instance.PlayEffectRoundUpEndless();
        AchievementControl.AchievementReachXStageTimes(newLevel);
        DailyTaskControl.DailyGoalCompleteEndlessLevelFromStage(newLevel);
    }

    /// <summary>
    /// the run is over: bank its coins, keep the stage reached for the map's reward
    /// </summary>
    public void ShowPopupFinish()
    {
        GameData.gameState = GameState.FINISH_ENDLESS;
        GameSetting._gameState = GameSetting.GameState.isGameover;
        if (SupportEndless.LevelEndless > 0)
        {
            PlayerPrefs.SetInt("KEY_LEVEL_ENDLESS", SupportEndless.LevelEndless);
            PlayerPrefs.SetInt("KEY_INDEX_RESTAURANT", SupportEndless.indexRestaurant);
        }
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
        ShowPopup("Prefab/gamePlay/FinishEndless");
    }

    public void ShowPopupQuitEndless()
    {
        ShowPopup("Prefab/gamePlay/QuitEndless");
    }

    private void ShowPopup(string path)
    {
        GameObject popup = Instantiate(Resources.Load<GameObject>(path));
        popup.transform.parent = GameObject.Find("Canvas").transform;
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        popup.SetActive(true);
    }
}
