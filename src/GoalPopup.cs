/*
 * Shows the level-goal popup. When enabled, it picks goal icons, sprites and counts from
 * GameSetting.isFinish. On Start it slides in, fills the level and gold labels, and schedules the
 * rest with timers. Once it has arrived, startPOP shakes each visible goal image in turn,
 * makeObjectPOP flies a copy of each to its matching destination object, and onComplete pulses
 * that destination and removes the copy. SoundGoalPlay picks one of two jingles from the same goal
 * value, and MovePopup throws the popup off screen at five seconds and then resumes whichever
 * tutorial flag is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GoalPopup : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Goal images are paired with destinations by the anim methods: imgConis with desCoin,
    /// imgFinish with desFinish and imgIcon with desIcon. imgPlus is hidden together with imgIcon
    /// in the single-goal layouts.
    /// </summary>
    [SerializeField]
    private Image imgFinish, imgConis, imgIcon, imgPlus;
    [SerializeField]
    private GameObject desFinish, desCoin, desIcon;
    public Text levelText;
    public Text goldText;
    public Text finish;
    /// <summary>
    /// Local position given to imgFinish's parent in the layouts that hide imgIcon and imgPlus, so
    /// the remaining goal group sits in the middle.
    /// </summary>
    Vector3 center;
    void OnEnable()
    {
        // Deactivating here does not end the method, so the layout below is still applied to the
        // now inactive popup.
        if (GameSetting.HasTutorial())
        {
            this.gameObject.SetActive(false);
        }
        center = new Vector3(-20f, -31f, 0);
        // Goal values 1 to 20 set the count label and swap sprites, and any other value leaves
        // every image and label unchanged. Layouts that put the timer sprite on imgFinish print
        // TIME_LEVEL and the rest print CUS_NUM. Cases 1-4, 10 and 18 hide imgIcon and imgPlus and
        // recenter, cases 5 and 9 switch imgIcon on, and the others only change sprites and keep
        // the current active states.
        switch (GameSetting.isFinish)
        {
            // Example: with CUS_NUM 12, the label reads x12 and imgFinish keeps its current
            // sprite.
            case 1:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgFinish.transform.parent.localPosition = center;
                break;
            case 2:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                // Resources.Load looks the path up under a Resources folder at runtime and returns
                // null when nothing matches, which would leave the image without a sprite.
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.transform.parent.localPosition = center;
                break;
            case 3:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgFinish.transform.parent.localPosition = center;
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 4:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgFinish.transform.parent.localPosition = center;
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 5:
                // imgIcon is switched on here, so it shows even if an earlier enable with a
                // single-goal value hid it.
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 6:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 7:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 8:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 9:
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 10:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.transform.parent.localPosition = center;
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                break;
            case 11:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 12:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 13:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");

                break;
            case 14:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 15:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 16:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                break;
            case 17:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                break;
            case 18:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgFinish.transform.parent.localPosition = center;
                break;
            case 19:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 20:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                break;
        }
    }
    /// <summary>
    /// Creates a temporary copy of obj's image and flies it to Destination while the original stays
    /// in place.
    /// </summary>
    void makeObjectPOP(GameObject obj, GameObject Destination)
    {
        // The parent carries the straight flight to Destination, while the clone under it carries
        // the sideways wobble and the shrink. This lets the MoveTo on one and the MoveBy calls on
        // the other combine.
        GameObject parent = new GameObject("parente");
        GameObject clone = new GameObject("clone");
        clone.AddComponent<Image>();
        clone.GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
        Transform cloneTransform = clone.transform;
        parent.transform.SetParent(obj.transform.parent);
        cloneTransform.SetParent(parent.transform);
        cloneTransform.localScale = obj.transform.localScale;
        cloneTransform.position = Vector3.zero;
        cloneTransform.rotation = Quaternion.Euler(Vector3.zero);
        // The new parent starts at the world origin, so the clone placed at zero sits at the
        // parent's origin. Moving the parent to obj's world position then puts the copy exactly
        // over the original.
        parent.transform.position = obj.transform.position;
        // SetParent kept the world scale, which can leave a non-one local scale under obj's
        // parent. Resetting it makes the clone's copied localScale match obj.
        parent.transform.localScale = Vector3.one;
        Hashtable parem = new Hashtable();
        parem.Add("obj", parent);
        parem.Add("des", Destination);
        // The clone shifts 0.2 left over 0.3 s, then 0.2 back over 0.2 s from 0.3 s, so it returns
        // to its start relative to the parent just as the 0.5 s flight ends.
        iTween.MoveBy(clone, iTween.Hash("x", -0.2f, "time", 0.3f));
        iTween.MoveBy(clone, iTween.Hash("x", 0.2f, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.easeInCubic));
        // oncomplete calls onComplete on this popup rather than on the moving object, passing the
        // hashtable that names the parent to remove and the destination to pulse.
        iTween.MoveTo(parent, iTween.Hash("position", Destination.transform.position, "islocal", false, "time", 0.5f, "oncomplete", "onComplete",
            "oncompletetarget", gameObject, "oncompleteparams", parem, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(clone, iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.5f));

    }
    /// <summary>
    /// When the flight ends, the destination scales from 1.3 back to its own scale over 0.5 s.
    /// Destroying the parent also removes the clone under it.
    /// </summary>
    void onComplete(object param)
    {

        Hashtable parem = (Hashtable)param;
        GameObject obj = (GameObject)parem["obj"];
        GameObject des = (GameObject)parem["des"];
        iTween.ScaleFrom(des, iTween.Hash("scale", Vector3.one * 1.3f, "time", 0.5f));
        Destroy(obj);
    }
    /// <summary>
    /// finishAnim, coinAnim and iconAnim are the oncomplete targets named in startPOP, which is how
    /// each shake hands off to its flight.
    /// </summary>
    void finishAnim()
    {
        makeObjectPOP(imgFinish.gameObject, desFinish);

    }
    void coinAnim()
    {
        makeObjectPOP(imgConis.gameObject, desCoin);
    }
    void iconAnim()
    {
        makeObjectPOP(imgIcon.gameObject, desIcon);

    }
    /// <summary>
    /// Shake delay counter in half-second steps, used within one startPOP call and reset at its
    /// end.
    /// </summary>
    float time = 0f;
    /// <summary>
    /// Images are checked in the fixed order coin, finish, icon, and only active ones add to the
    /// delay. Example: with all three active the delays are 0, 0.5 and 1.0 s; with imgConis
    /// inactive, imgFinish starts at 0 and imgIcon at 0.5. Each shake rotates up to 15 degrees
    /// around z for 0.5 s.
    /// </summary>
    void startPOP()
    {
        if (imgConis.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgConis.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0f, 0, 15f), "time", 0.5f, "oncomplete", "coinAnim", "oncompletetarget", gameObject));
            time++;
        }
        if (imgFinish.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgFinish.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0f, 0, 15f), "time", 0.5f, "oncomplete", "finishAnim", "oncompletetarget", gameObject));
            time++;
        }
        if (imgIcon.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgIcon.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0f, 0, 15f), "time", 0.5f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
            time++;
        }

        // Resetting means a later call starts again with no delay.
        time = 0;
    }
    // Use this for initialization
    void Start()
    {
        // The localized text for key 551 followed by the level number, replaced entirely on bonus
        // levels.
        levelText.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels;
        if (GameSetting.isBonusLevel)
        {
            levelText.text = "Bonus Level";
        }
        goldText.text = "x" + GameSetting.STAR1.ToString();
        // Timeline from Start: the goal sound at 0.6 s, arrival at 1 s and shakes from 1.5 s. With
        // three goals the last shake ends at 3 s and its flight at 3.5 s, ahead of MovePopup at 5
        // s.
        LeanTween.moveLocal(this.gameObject, Vector3.zero, 1).setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
        {
            this.Invoke("startPOP", 0.5f);
        });
            // Runs alongside the move, so any starting tilt is straightened within the same
            // second.
            LeanTween.rotateLocal(this.gameObject, Vector3.zero, 1);
        this.Invoke("SoundGoalPlay", 0.6f);
        this.Invoke("MovePopup", 5f);
    }
    /// <summary>
    /// Tilts 8 degrees in 0.3 s, then flies to local (1024, 768) in 0.5 s; only then does it hide
    /// and hand control back. The else-if chain resumes at most one tutorial, the first whose
    /// isTutorial is set, by calling SetStep with its current step.
    /// </summary>
    void MovePopup()
    {
        LeanTween.rotateLocal(this.gameObject, new Vector3(0, 0, 8f), 0.3f).setOnComplete(delegate ()
        {
            LeanTween.moveLocal(this.gameObject, new Vector3(1024, 768f, 0), 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
            {
                gameObject.SetActive(false);
                if (TutorialController.isTutorial)
                {
                    TutorialController.instance.SetStep(TutorialController.CurrentStep);
                }
                else if (TutorialRestaurant1.isTutorial)
                {
                    TutorialRestaurant1.instance.SetStep(TutorialRestaurant1.CurrentStep);
                }
                else if (TutorialRes2.isTutorial)
                {
                    TutorialRes2.instance.SetStep(TutorialRes2.CurrentStep);
                }
                else if (TutorialRes3.isTutorial)
                {
                    TutorialRes3.instance.SetStep(TutorialRes3.CurrentStep);
                }
                else if (TutorialRes4.isTutorial)
                {
                    TutorialRes4.instance.SetStep(TutorialRes4.CurrentStep);
                }
                else if (TutorialRes6.isTutorial)
                {
                    TutorialRes6.instance.SetStep(TutorialRes6.CurrentStep);
                }
                else if (TutorialRes7.isTutorial)
                {
                    TutorialRes7.instance.SetStep(TutorialRes7.CurrentStep);
                }
            });
        });

    }
    /// <summary>
    /// Adds a new AudioSource on each call, reading its volume once from the sound setting. Values
    /// 1-4, 10 and 18, the single-goal layouts in OnEnable, use goal_screen_1; the other values up
    /// to 20 use goal_screen_2, and any other value plays nothing.
    /// </summary>
    void SoundGoalPlay()
    {
        switch (GameSetting.isFinish)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 10:
            case 18:
                AudioSource audio = gameObject.AddComponent<AudioSource>();
                audio.clip = Resources.Load<AudioClip>("Music/goal_screen_1");
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSound;
                audio.Play();
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 19:
            case 20:
                AudioSource audio1 = gameObject.AddComponent<AudioSource>();
                audio1.clip = Resources.Load<AudioClip>("Music/goal_screen_2");
                audio1.loop = false;
                audio1.volume = SettingSoundMusic.volumSound;
                audio1.Play();
                break;
        }
    }
    /// <summary>
    /// Having this handler makes pointer-down events on the popup stop at this object instead of
    /// going on to a parent's handler; nothing else happens.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
