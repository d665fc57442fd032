using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

// The level-complete popup (GameManage._gameWin): saves the level's progress (stars, next level, high score) and
// the coins and gems won, and counts the win for the win streak achievement, the daily task, the weekend quest,
// the daily happiness and the IAP daily reward. Its button is GameManage.Great (back to the map).
public class GameWin : MonoBehaviour
{
    public Image imgBlack;
    [SerializeField]
    private Text txtLevel;
    public Image[] imgStar;
    public Sprite spriteStarFull;
    public Sprite spriteStarEmpty;
    public static GameWin intance;

    void OnEnable()
    {
        base.transform.localPosition = Vector3.zero;
        base.transform.localScale    = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);

        base.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true)
            .OnComplete(delegate
        {
            base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });

        txtLevel.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;
        intance = this;
        GameManage.instance._checkGameOver = false;
        GameManage.instance._StateGame = true;
        GameConstan.IsGameWin = true;

        PlayerPrefs.SetInt("indexGameEnd", PlayerPrefs.GetInt("indexGameEnd") + 1);
        PlayerPrefs.SetInt("indexGameWin", PlayerPrefs.GetInt("indexGameWin") + 1);

        // Level N's stars (LevelUp<N>, numberStar<N>) are the highest class won, the new ones count for the daily star
        // tasks; winning the newest level opens the next.
        int level = GameSetting.Num_Levels;
        int starBefore = PlayerPrefsX.GetInt("LevelUp" + level, 0);
        int star = System.Math.Max(starBefore, GameSetting.Num_Class);
        DailyTaskControl.OnAddScoreWinStar(star - starBefore);
        PlayerPrefs.SetInt("LevelUp" + level, star);
        PlayerPrefs.SetInt("numberStar" + level, star);
        if (level == GameConstan.GetLevelOpen() && level < 250)
        {
            PlayerPrefs.SetInt("Levels", level + 1);
        }
        if (GameSetting.Current_Coins > PlayerPrefsX.GetInt("highScoreLevel" + level, 0))
        {
            PlayerPrefs.SetInt("highScoreLevel" + level, GameSetting.Current_Coins);
        }
        PlayerPrefs.Save();
        OnShowStar(star);

        GameData.gameState = GameState.WIN;
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
    }

    private void OnShowStar(int numClass)
    {
        for (int i = 0; i < imgStar.Length; i++)
        {
            imgStar[i].sprite = i < numClass ? spriteStarFull : spriteStarEmpty;
        }
    }

    // After every OnEnable of the popup, so AnimationWin has counted its bonus.
    private void Start()
    {
        int coins = GameSetting.Current_Coins + AnimationWin.totalCoinBonus;
        GameConstan.AddCoin(coins, true);
        GameConstan.AddGem(GameSetting.WiskEarnDecorate, true);
        if (GameData.OnGetLevel() >= 16 && GameConstan.GetLevelUnlock() > 15)
        {
            GameData.totalCoinPantry += coins;
            GameData.changeCoinPantry = true;
        }

        // Win streak (reset by GameLost).
        AchievementControl.AddScoreAchiment(AchievementType.Type10, 1);
        AchievementControl.AddScoreAchievement(AchievementType.Type10, 1);
        DailyTaskControl.DailyGoalCompleteLevelWithoutFailing();
        if (Singleton<QuestWeekendManager>.Instance.OnCheckQuestWeekend())
        {
            QuestWeekendManager.totalWinLevel++;
        }
        GameData.countTotalWinLevel++;
        ShopManager.totalWinLevel++;

        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.LevelComplete);
        GameManage.instance.showRateCouter(PlayerPrefs.GetInt("indexGameWin"), PlayerPrefs.GetInt("indexGameWin"), PlayerPrefs.GetInt("indextGameLost"));

        // The rating showRateCouter asked for, over the win popup (RewardRating's OK goes on to the map).
        if (GameManage.instance.hasRate)
        {
            if (RatingManager.showRateStand) GameManage.instance.showRateStand();
            else GameManage.instance.ShowRatePopUp();
        }
    }
}
