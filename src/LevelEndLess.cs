/*
 * Runs the endless-level popup panel. When the panel is enabled, it registers itself as the shared
 * instance and sets the static endless flag. It also hides the three info popups, slides itself in
 * with a small bounce and overwrites a block of GameSetting values with 3. Closed shrinks and
 * hides the panel, then lets MapController count time again. showInfo toggles one of the three
 * info popups and keeps the other two hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEndLess : MonoBehaviour
{
    public static bool isLevelEndLess;
    public Image blue;
    [SerializeField]
    GameObject[] wave;
    [SerializeField]
    Text numFastCook;
    [SerializeField]
    Text numNotFire;
    [SerializeField]
    Text numDoubleCoin;

    public GameObject _FBFunctions;

    public GameObject btnFacebook;

    public AudioSource audio;

    public static LevelEndLess instance;

    public GameObject infor1;

    public GameObject infor2;

    public GameObject infor3;

    private void OnEnable()
    {
        instance = this;
        blue.enabled = true;
        isLevelEndLess = true;

        infor1.SetActive(false);
        infor2.SetActive(false);
        infor3.SetActive(false);

        if (gameObject)
        {
            // The three chained tweens move x to 100, back to -40 and then settle at 0, which
            // gives an overshoot bounce of 0.75 seconds in total. _FBFunctions only appears when
            // the last tween starts.
            LeanTween.moveLocalX(gameObject, 100f, 0.3f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
            {
                LeanTween.moveLocalX(gameObject, -40f, 0.25f).setEase(LeanTweenType.easeInOutSine)
                    .setOnComplete(() =>
                    {
                        LeanTween.moveLocalX(gameObject, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
                        _FBFunctions.SetActive(true);
                    });
            });
        }

        SetData();
    }
    void Start()
    {

    }

    void SetData()
    {
        // Each time the panel is enabled, every one of these counts, upgrades and times is set to
        // 3, whatever GameSetting held before.
        GameSetting.Round_Pan_Num = 3;
        GameSetting.Dish_Bugger_Num = 3;

        GameSetting.MeatUp = 3;
        GameSetting.SausageUp = 3;
        GameSetting.HotdogUp = 3;
        GameSetting.BurgerUp = 3;
        GameSetting.TomatoUp = 3;
        GameSetting.CokeUp = 3;

        GameSetting.Square_Pan_Num = 3;
        GameSetting.Dish_Hotdog_Num = 3;
        GameSetting.FriedUp = 3;
        GameSetting.MachineUp = 3;
        GameSetting.LettuceUp = 3;
        GameSetting.CheeseUp = 3;
        GameSetting.SodaUp = 3;
        GameSetting.ChetkupUp = 3;

        GameSetting.TimeMeat = 3;
        GameSetting.TimeSausage = 3;
        GameSetting.TimeSoda = 3;
        GameSetting.TimeFried = 3;
    }

    public void Closed()
    {
        _FBFunctions.SetActive(false);
        blue.enabled = false;
        // setUseEstimatedTime lets the shrink run even when game time is paused. On completion the
        // panel is parked at x -1024 with scale one, so the next OnEnable slide starts from there
        // at normal size.
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            transform.localPosition = new Vector3(-1024, 0, 0);
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClosed();

        if (MapController.instance)
        {
            MapController.instance.isCountTime = true;
            MapController.instance.isShowingHandAnimation = false;
        }

    }

    /// <summary>
    /// Only "1", "2" and "3" do anything, and any other name is ignored. Tapping a popup that is
    /// already open closes it.
    /// </summary>
    public void showInfo(string name)
    {
        switch (name)
        {
            case "1":
                if (!infor1.activeSelf)
                {
                    activeInfor(infor1);
                }
                else
                {
                    DeactiveInfor(infor1);
                }
                infor2.SetActive(false);
                infor3.SetActive(false);
                break;
            case "2":
                if (!infor2.activeSelf)
                {
                    activeInfor(infor2);
                }
                else
                {
                    DeactiveInfor(infor2);
                }
                infor1.SetActive(false);
                infor3.SetActive(false);
                break;
            case "3":
                if (!infor3.activeSelf)
                {
                    activeInfor(infor3);
                }
                else
                {
                    DeactiveInfor(infor3);
                }
                infor1.SetActive(false);
                infor2.SetActive(false);
                break;
        }
    }

    public void activeInfor(GameObject ojb)
    {
        SoundManager.instance.SoundButtonClick();
        // The popup becomes active only after its 0.1-second grow finishes.
        LeanTween.scale(ojb, Vector3.one, 0.1f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            ojb.SetActive(true);
        });

    }

    public void DeactiveInfor(GameObject ojb)
    {
        SoundManager.instance.SoundButtonClosed();
        ojb.SetActive(false);
        // Setting the scale to zero lets the next activeInfor grow the popup from nothing.
        ojb.transform.localScale = Vector3.zero;
    }
}
