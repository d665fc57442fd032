/*
 * Shows one achievement row with three tiers and lets the player claim each tier's gem reward in
 * turn. ArchivmentCreat builds a row from an AchievementObj under the achievement grid. Start then
 * reads the live score for some types and redraws the row for the current levelDone, from 0 to 3.
 * It shows the claim button once that tier's threshold is met and queues an alert for it.
 * ClickBtnClaim advances levelDone, saves it under "LevelDone" plus the type, pays the reward and
 * redraws one second later. For the daily and happiness types, a half-second poll resets the score
 * once a day has passed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    /// <summary>
    /// Picks the saved score key and the reset rules that apply, and is part of every PlayerPrefs
    /// key this class builds.
    /// </summary>
    public AchievementType archivnetType;
    /// <summary>
    /// This field hides the inherited Object.name, so assigning name through an AchievementItem
    /// reference sets this label text and not the GameObject's name.
    /// </summary>
    public string name;
    /// <summary>
    /// Tier descriptions indexed by levelDone; at least three entries are read, and the completed
    /// state shows the third.
    /// </summary>
    public string[] content;
    /// <summary>
    /// Score thresholds for tiers one to three; the progress fill divides by the current one, and
    /// the levelComplete ladder checks level3 first, so they are expected to rise.
    /// </summary>
    public int level1;
    public int level2;
    public int level3;

    public int goal1;
    public int goal2;
    public int goal3;

    /// <summary>
    /// Gem amounts paid by ClickBtnClaim for tiers one to three.
    /// </summary>
    public int reward1;
    public int reward2;
    public int reward3;


    /// <summary>
    /// Score shown against the thresholds; it is copied from AchievementObj, then overwritten in
    /// Start for the six types read live from AchievementControl.
    /// </summary>
    public int scoreCurrent;

    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    /// <summary>
    /// Claimed tiers: 0 to 2 means that tier index is the next to claim, and 3 means all three are
    /// claimed and the row shows as completed.
    /// </summary>
    public int levelDone;


    public Text txtName;
    public Text txtContent;
    public Text txtReward;
    public Text txtRewardUI;
    public Image process;
    public Text txtProcess;
    public Text txtComplete;


    public GameObject barProcess;

    public GameObject[] star;
    public Button btnClaim;

    //de check hien thi alert
    public bool isClaimActive;

    public bool isComplete;

    /// <summary>
    /// True once Start has run at least once.
    /// </summary>
    private bool isStart;
    [SerializeField] private Text txtClaim;

    //de check level complete
    public int levelComplete;
    [SerializeField] private GameObject gemIcon;
    /// <summary>
    /// Amount of the tier just claimed, handed to the floating gem icon.
    /// </summary>
    private int rewardClaim;
    /// <summary>
    /// Blocks repeated claims between a click and the delayed Refesh that clears it.
    /// </summary>
    private bool isClaim;

    /// <summary>
    /// On the first enable, OnEnable runs before Start while isStart is false and does nothing, so
    /// Unity's own Start call draws the row; later enables redraw here.
    /// </summary>
    private void OnEnable()
    {
        if (isStart)
        {
            Start();
        }
    }

    void Start()
    {
        LocalizationText.GetLanguage();
        txtName.text = name;
        // These six types read their score from AchievementControl on every redraw; any other type
        // keeps the scoreCurrent copied in ArchivmentCreat.
        if (archivnetType == AchievementType.Type20)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type20);
        }

        if (archivnetType == AchievementType.Type37)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type37);
        }

        if (archivnetType == AchievementType.Type11)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11);
        }
        if (archivnetType == AchievementType.Type10)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type10);
        }
        if (archivnetType == AchievementType.Type19)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19);
        }

        if (archivnetType == AchievementType.Type14)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type14);
        }


        txtName.text = name;
        txtRewardUI.text = LocalizationText.GetText("ui_160"); //Reward: 
        //cap do 1
        if (levelDone == 0)
        {
            txtReward.text = "x" + reward1;
            // Example: scoreCurrent 7 and level1 10 give "7/10" and a fill of 0.7; a score of 12
            // shows "12/10" and Unity clamps the fill to 1.
            txtProcess.text = scoreCurrent + "/" + level1;
            process.fillAmount = (float) (scoreCurrent) / (float) level1;
            txtContent.text = (content[0]).ToString();
            // Below the threshold the progress bar shows; at or above it, the bar is swapped for
            // the claim button.
            if (scoreCurrent < level1)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }

        //cap do 2
        else if (levelDone == 1)
        {
            txtReward.text = "x" + reward2;
            txtProcess.text = scoreCurrent + "/" + level2;
            process.fillAmount = (float) (scoreCurrent) / (float) level2;
            txtContent.text = (content[1]).ToString();
            // Lit stars count claimed tiers: one here, two at levelDone 2 and three once complete.
            star[0].SetActive(true);
            if (scoreCurrent < level2)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }

        //cap do 3
        else if (levelDone == 2)
        {
            txtReward.text = "x" + reward3;
            txtProcess.text = scoreCurrent + "/" + level3;
            process.fillAmount = (float) (scoreCurrent) / (float) level3;
            txtContent.text = (content[2]).ToString();
            star[0].SetActive(true);
            star[1].SetActive(true);
            if (scoreCurrent < level3)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }

        else if (levelDone == 3)
        {
            // All tiers claimed: the claim button and reward are hidden, the fill is pinned full,
            // and isComplete is set, which ends the reset poll.
            btnClaim.gameObject.SetActive(false);
            LocalizationText.GetLanguage();
            txtProcess.text = LocalizationText.GetText("909"); //completed;
            process.fillAmount = 1;
            txtContent.text = (content[2]).ToString();
            star[0].SetActive(true);
            star[1].SetActive(true);
            star[2].SetActive(true);
            isComplete = true;
            barProcess.SetActive(false);
            txtReward.transform.parent.gameObject.SetActive(false);
            txtComplete.gameObject.SetActive(true);
        }

        // The claim button state set above decides whether this row counts as claimable.
        if (btnClaim.gameObject.active)
        {
            isClaimActive = true;

            // levelComplete is the highest threshold the score reaches, whatever tier is claimed;
            // with levels 10, 50 and 100 and a score of 60 it is 50.
            if (scoreCurrent >= level3)
            {
                this.levelComplete = level3;
            }
            else if (scoreCurrent >= level2)
            {
                this.levelComplete = level2;
            }
            else if (scoreCurrent >= level1)
            {
                this.levelComplete = level1;
            }

            //neu chua alert thi add vao list
            if (!PlayerPrefs.HasKey("AchievementAlert" + archivnetType.ToString() +
                                    levelComplete.ToString()))
            {
                LoadData.instance.listAchievementAlert.Add(this);
            }
        }

        else
        {
            isClaimActive = false;
        }

        isStart = true;
        // Daily (Type11) and happiness (Type19) rows poll for a day rollover every 0.5 s, starting
        // at once.
        if (archivnetType == AchievementType.Type11 || archivnetType == AchievementType.Type19)
        {
            InvokeRepeating("OnCheckAndResetAchievement", 0, 0.5f);
        }
    }


    /// <summary>
    /// Clones the achievement prefab and copies the AchievementObj fields onto it before
    /// activation, so OnEnable and Start see them.
    /// </summary>
    public static AchievementItem ArchivmentCreat(AchievementObj archivmentObj)
    {
        GameObject archivmentController =
            Instantiate(AchievementData.intance.prefabItemAchievement, Vector3.one, Quaternion.identity);
        AchievementItem archivmentController1 = archivmentController.GetComponent<AchievementItem>();
        archivmentController1.archivnetType = archivmentObj.archivnetType;
        archivmentController1.name = archivmentObj.name;
        // Copies only the first three entries, so the source needs at least three; later changes
        // to the source array do not reach the item.
        archivmentController1.content = new[]
            {archivmentObj.content[0], archivmentObj.content[1], archivmentObj.content[2]};
        archivmentController1.level1 = archivmentObj.level1;
        archivmentController1.level2 = archivmentObj.level2;
        archivmentController1.level3 = archivmentObj.level3;
        archivmentController1.reward1 = archivmentObj.reward1;
        archivmentController1.reward2 = archivmentObj.reward2;
        archivmentController1.reward3 = archivmentObj.reward3;
        archivmentController1.goal1 = archivmentObj.goal1;
        archivmentController1.goal2 = archivmentObj.goal2;
        archivmentController1.goal3 = archivmentObj.goal3;
        archivmentController1.scoreCurrent = archivmentObj.scoreCurrent;
        archivmentController1.scoreCurrent1 = archivmentObj.scoreCurrent1;
        archivmentController1.scoreCurrent2 = archivmentObj.scoreCurrent2;
        archivmentController1.scoreCurrent3 = archivmentObj.scoreCurrent3;
        archivmentController1.levelDone = archivmentObj.levelDone;

        // SetParent keeps world scale, so local scale is set back to one after parenting under the
        // grid.
        archivmentController.transform.SetParent(AchievementControl.intance.gridView.transform);
        archivmentController.transform.localScale = Vector3.one;
        // Activation runs OnEnable while isStart is still false, and Unity later calls Start to
        // draw the row.
        archivmentController.SetActive(true);
        return archivmentController1;
    }

    // lay phan thuong
    public void ClickBtnClaim()
    {
        if (isClaim)
        {
            return;
        }

        LocalizationText.GetLanguage();
        isClaim = true;
        // Each branch claims the next tier: it advances levelDone, saves it, pays gems, logs
        // analytics and tells AchievementControl the tier now pending (2 or 3, or 3 again after
        // the last claim).
        if (levelDone == 0)
        {
            levelDone = 1;
            PlayerPrefs.SetInt("LevelDone" + archivnetType.ToString(), 1);
            GameConstan.AddGem(reward1, true);
            UnityAnalyticsManager.Whisk_earning_achievement(reward1);
            UnityAnalyticsManager.Whisk_earning(reward1);
            rewardClaim = reward1;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 1)
        {
            levelDone = 2;
            PlayerPrefs.SetInt("LevelDone" + archivnetType.ToString(), 2);
            GameConstan.AddGem(reward2, true);
            UnityAnalyticsManager.Whisk_earning_achievement(reward2);
            UnityAnalyticsManager.Whisk_earning(reward2);
            rewardClaim = reward2;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 2)
        {
            levelDone = 3;
            PlayerPrefs.SetInt("LevelDone" + archivnetType.ToString(), 3);
            GameConstan.AddGem(reward3, true);
            UnityAnalyticsManager.Whisk_earning_achievement(reward3);
            UnityAnalyticsManager.Whisk_earning(reward3);
            rewardClaim = reward3;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone);
        }

        SoundManager.instance.SoundButtonClick();
        // The gem icon starts at the reward text's spot; numReward is set before activation, so
        // RewardGemAchi.Start shows the amount.
        GameObject gemIconObj = Instantiate(gemIcon, Vector3.one, Quaternion.identity);
        RewardGemAchi gemAchi = gemIconObj.GetComponent<RewardGemAchi>();
        gemAchi.numReward = rewardClaim;
        gemIconObj.transform.SetParent(transform);
        gemIconObj.transform.localPosition = txtReward.transform.localPosition;
        gemIconObj.transform.localScale = Vector3.one;
        gemIconObj.SetActive(true);

        // The reward text stays hidden until Refesh shows it again.
        txtReward.gameObject.SetActive(false);

        // A saved DEDICATION_ACHIEVEMENT key makes a daily (Type11) claim also zero that score and
        // consume the key.
        if (PlayerPrefs.HasKey("DEDICATION_ACHIEVEMENT"))
        {
            if (archivnetType == AchievementType.Type11)
            {
                AchievementControl.SetScoreAchiment(AchievementType.Type11, 0, refresh: false);
                PlayerPrefs.DeleteKey("DEDICATION_ACHIEVEMENT");

            }

        }

        if (archivnetType == AchievementType.Type10 || archivnetType == AchievementType.Type19)
        {
            // For Type10 and Type19, a positive saved RESET_SCORE_ACHIEVEMENT value is passed to
            // GetScoreAchiment and the result is stored as the score. The key is then removed, so
            // this happens on one claim only.
            int cushion = PlayerPrefs.GetInt("RESET_SCORE_ACHIEVEMENT" + archivnetType);
            if (cushion > 0)
            {
                int score = AchievementControl.GetScoreAchiment(archivnetType, cushion);
                AchievementControl.SetScoreAchiment(archivnetType, score, refresh: false);
                PlayerPrefs.DeleteKey("RESET_SCORE_ACHIEVEMENT" + archivnetType);
            }
        }

        // After one second the row redraws for the new levelDone and claims are allowed again; the
        // claim count updates now and again then.
        DOVirtual.DelayedCall(1f, () => { Refesh(); });
        AchievementControl.intance.UpdateNumberClaim();
    }

    private void Refesh()
    {
        txtReward.gameObject.SetActive(true);
        // Start redraws from the new levelDone and can queue an alert for the next tier if its
        // threshold is already met.
        Start();
        AchievementControl.intance.UpdateNumberClaim();
        isClaim = false;
    }


    //achievement daily and happiness
    private void OnCheckAndResetAchievement()
    {
        //nếu hoàn all level thì ko check nữa.
        if (isComplete)
        {
            // CancelInvoke with no arguments stops every pending invoke on this component, ending
            // the poll for a finished row.
            CancelInvoke();
            return;
        }
        //Achievement Daily
        if (archivnetType == AchievementType.Type11)
        {
            if (GameSupport.TimeUtils.IsPastDay(GameSupport.TimeUtils.OnGetTimeAchievement()))
            {
                OnResetAchievement();
            }
        }


        //Achievement Happiness
        if (archivnetType == AchievementType.Type19 &&
            PlayerPrefs.HasKey("time_complete_all_happiness_task"))
        {
            // DateTime.Parse uses the current culture and throws FormatException if the saved text
            // does not parse.
            var time_complete_all_happiness_task =
                DateTime.Parse(PlayerPrefs.GetString("time_complete_all_happiness_task"));
            if (GameSupport.TimeUtils.IsPastDay(time_complete_all_happiness_task))
            {
                OnResetAchievementHappiness();
            }
        }
    }

    public void OnResetAchievement()
    {
        //Case 1: khi người chơi vẫn chưa Complete level mà timer đã qua 1 ngày thì reset nhiệm vụ
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11);
        // An unclaimed tier blocks the reset: if the score reaches a threshold whose tier the
        // saved level has not passed, the score is kept. For example, level1 5, score 7 and saved
        // level 0 return here.
        if (scoreCurrent >= level3 && OnGetLevelDone() < 3)
        {
            return;
        }

        if (scoreCurrent >= level2 && OnGetLevelDone() < 2)
        {
            return;
        }

        if (scoreCurrent >= level1 && OnGetLevelDone() < 1)
        {
            return;
        }

        //Case 2 nếu người hơi đã tọc score thì reset lại quest
        AchievementControl.SetScoreAchiment(AchievementType.Type11, 0, refresh: false);
        UpgradeStateItem();
        PlayerPrefs.DeleteKey("TIME_ACHIEVEMENT");
    }

    private void OnResetAchievementHappiness()
    {
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19);
        // Only a nonzero happiness score is reset. A saved completed_all_happiness_tasks key skips
        // one reset and is removed, so a later poll that still finds a past day calls
        // AchievementController.
        if (scoreCurrent > 0)
        {
            if (!PlayerPrefs.HasKey("completed_all_happiness_tasks"))
            {
                Singleton<AchievementController>.Instance.OnCheckAndResetAchievement(AchievementType.Type19);
            }
            else
            {
                PlayerPrefs.DeleteKey("completed_all_happiness_tasks");
            }
        }

    }

    /// <summary>
    /// Returns the saved tier count, or 0 when none is saved; it can differ from levelDone, the
    /// in-memory copy.
    /// </summary>
    public int OnGetLevelDone()
    {
        return PlayerPrefs.GetInt("LevelDone" + archivnetType.ToString(), 0);
    }

    /// <summary>
    /// Redraws the row by running Start again.
    /// </summary>
    public void UpgradeStateItem()
    {
        Start();
    }

    public void OnSetClaimButton()
    {
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == 3)
        {
            txtProcess.text = LocalizationText.GetText("909"); //completed;
        }
    }
}

/// <summary>
/// Plain data for building an AchievementItem; ArchivmentCreat copies its fields one by one.
/// </summary>
public class AchievementObj
{
    public AchievementType archivnetType;
    public string name;
    public string[] content = new string[3];
    public int level1;
    public int level2;
    public int level3;
    public int reward1;
    public int reward2;
    public int reward3;
    public int goal1;
    public int goal2;
    public int goal3;
    public int scoreCurrent;
    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    public int levelDone;


    /// <summary>
    /// The content array is stored by reference, not copied, and scoreCurrent1 to scoreCurrent3
    /// stay 0. The score and levelDone parameters come before the three goals.
    /// </summary>
    public AchievementObj(AchievementType archivnetTypeObj, string nameObj, string[] contentObj, int level1Obj,
        int level2Obj,
        int level3Obj,
        int reward1Obj, int reward2Obj, int reward3Obj, int scoreCurrentObj, int levelDoneObj, int goal1, int goal2,
        int goal3)
    {
        this.archivnetType = archivnetTypeObj;
        this.name = nameObj;
        content = contentObj;
        this.level1 = level1Obj;
        this.level2 = level2Obj;
        this.level3 = level3Obj;
        this.reward1 = reward1Obj;
        this.reward2 = reward2Obj;
        this.reward3 = reward3Obj;
        this.scoreCurrent = scoreCurrentObj;
        this.levelDone = levelDoneObj;
        this.goal1 = goal1;
        this.goal2 = goal2;
        this.goal3 = goal3;
    }

    /// <summary>
    /// Leaves content as three nulls and every number at 0.
    /// </summary>
    public AchievementObj()
    {
    }
}
