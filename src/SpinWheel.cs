/*
 * Runs a prize wheel: each spin picks a weighted random prize angle, turns the wheel onto it over
 * an animation curve, then names the segment under the pointer for the win popup. SetAngle builds
 * the weighted pool from the static percent fields and stores the next target in customAngle. The
 * Spin, FreeSpinAds and Spin2gems entry points pass that stored value to the DoSpin coroutine.
 * When the wheel stops, DoSpin reads the result through OnGetSegment and hands it to WheelScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Holds the first SpinWheel to wake; later instances leave it unchanged.
    /// </summary>
    public static SpinWheel Instance = null;
    public AnimationCurve animationCurve;
    [HideInInspector] public int spins;

    [HideInInspector] public bool spinning;

    /// <summary>
    /// Weights for the prize draw: SetAngle adds each prize's angle to the pool this many times.
    /// </summary>
    public static int percent_kCoins;
    public static int percent_kGems;
    public static int percent_kTryAgain;
    public static int percent_kTeflon;
    public static int percent_kEco;
    public static int percent_kInstant;
    public static int percent_kHeart;
    public static int percent_kFreeSpin;
    public static bool isFreeSpin = false;
    public float spinTime = 17;
    [SerializeField] float customAngle;
    [Header("Assign SpinWheel AudioSource")]
    public AudioSource wheelMusic;
    [Header("Assign spin button")]
    public Button spinButton;
    [Header("Assign spin button")]
    public Button spineMore;
    [Header("Close Buton")]
    public Button closeButton;
    [HideInInspector] public bool hasStopped;
    [SerializeField] GameObject comeBack;
    [SerializeField] Image wheelTexture;

    public enum prizes
    {
        kCoins,
        kGems,
        kTryAgain,
        kTeflon,
        kEco,
        kInstant,
        kHeart,
        kFreeSpin
    };

    public GameObject colliders; 

    #region Rate

    /// <summary>
    /// Indexed by the prizes enum order, as is the segment name table in OnGetSegment.
    /// </summary>
    public int[] probability = new int[8];
    public int[] angles = new int[8];
    #endregion

    private List<int> numItemReward = new List<int>();
    #region UNITY ACTION START

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    IEnumerator Start()
    {
        // Each prize gets its own multiple of 40 degrees, so the eight targets are 40 degrees
        // apart.
        angles[1] = 40;
        angles[2] = 80;
        angles[7] = 120;
        angles[3] = 160;
        angles[5] = 200;
        angles[6] = 240;
        angles[0] = 280;
        angles[4] = 320;
        // Picks the first target here so the first Spin call passes a real customAngle.
        SetAngle();
        yield return new WaitForSeconds(1f);
        spinning = false;
        colliders.SetActive(false);
    }
    #endregion

    #region  OTHER ACTION
    void onSetData()
    {
    }

    /// <summary>
    /// At least one percent field must be positive, or the random index lands on an empty list and
    /// the indexer throws.
    /// </summary>
    public void SetAngle()
    {
        // Resets the wheel to zero degrees, so DoSpin always starts its turn from zero.
        transform.rotation = Quaternion.Euler(Vector3.zero);
        transform.localEulerAngles = Vector3.zero;
        numItemReward.Clear();
        for (int i = 0; i < percent_kCoins; i++)
        {
            numItemReward.Add(angles[0]);
        }
        for (int i = 0; i < percent_kGems; i++)
        {
            numItemReward.Add(angles[1]);
        }
        for (int i = 0; i < percent_kTryAgain; i++)
        {
            numItemReward.Add(angles[2]);
        }
        for (int i = 0; i < percent_kTeflon; i++)
        {
            numItemReward.Add(angles[3]);
        }
        for (int i = 0; i < percent_kEco; i++)
        {
            numItemReward.Add(angles[4]);
        }
        for (int i = 0; i < percent_kInstant; i++)
        {
            numItemReward.Add(angles[5]);
        }
        for (int i = 0; i < percent_kHeart; i++)
        {
            numItemReward.Add(angles[6]);
        }
        for (int i = 0; i < percent_kFreeSpin; i++)
        {
            numItemReward.Add(angles[7]);
        }
        // Draws from the weighted pool. With percent_kCoins 2, percent_kGems 1 and the rest 0, the
        // pool is [280, 280, 40], so coins win two times in three.
        customAngle = numItemReward[UnityEngine.Random.Range(0, numItemReward.Count)];
        // Adds three full turns so the wheel visibly spins before settling on the target.
        customAngle += 1080;
        
    }
    public IEnumerator DoSpin(float time, float angle)
    {
        // The angle argument was read from customAngle before this call, so this draw only
        // prepares the target for the next spin.
        SetAngle();
        spinning = true;
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        GetComponent<AudioSource>().Play();
        while (timer < time)
        {
            float endAngle = animationCurve.Evaluate(timer / time) * angle;
            // Rotates clockwise from the start angle: as the curve value rises toward 1, z falls
            // toward 360 minus the full angle, which is the target modulo 360.
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 360-endAngle + startAngle);
            timer += Time.smoothDeltaTime;
            yield return 0;
        }

        // A one-second creep of 0.02 degrees per frame follows, so its total depends on the frame
        // rate.
        timer = 0;
        time = 1f;
        float endangle = transform.eulerAngles.z - 1;
        while (timer < time)
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, transform.eulerAngles.z + 0.02f);
            timer += Time.smoothDeltaTime;
            yield return 0;
        }

        colliders.SetActive(true);
        spinning = false;
        hasStopped = true;
        wheelMusic.Stop();
        // Reads the segment only after both loops have finished, once the wheel is at its final
        // position.
        WheelScene.spinResult = OnGetSegment();
        WheelScene.instance.congratsPopUp.SetActive(true);
        yield break;
    }

    // The segment under the pointer (a trigger named it in the store build): the prize angle nearest where the wheel stopped.
    private string OnGetSegment()
    {
        string[] segments = { "coin1", "gems", "coin2", "teflon", "organic", "instant", "jackpot", "spin" };
        float stopped = 360 - transform.eulerAngles.z;
        int prize = 0;
        for (int i = 1; i < angles.Length; i++)
        {
            // IEEERemainder wraps the difference into the range -180 to 180, so its absolute value
            // is the angular distance. For a stop at 35, gems at 40 is 5 away and the next angle,
            // 80, is 45 away, so gems wins. Ties keep the lower index.
            if (Math.Abs(Math.IEEERemainder(stopped - angles[i], 360)) < Math.Abs(Math.IEEERemainder(stopped - angles[prize], 360)))
            {
                prize = i;
            }
        }
        return segments[prize];
    }

    /// <summary>
    /// Paid-free spin: locks the buttons, swaps the map music for wheel music and starts the turn.
    /// </summary>
    public void Spin()
    {
        closeButton.interactable = false;
        MapController.instance.audioMap.Pause();
        wheelMusic.volume = SettingSoundMusic.volumMusic;
        wheelMusic.Play();
        colliders.SetActive(false);
        StartCoroutine(DoSpin(spinTime, customAngle));
        spinButton.interactable = false;
        spineMore.interactable = false;
        spineMore.gameObject.SetActive(false);
        isFreeSpin = true;
        // Stores the SpinTime key only the first time, keeping any later value.
        if (!PlayerPrefs.HasKey("SpinTime"))
        {
            PlayerPrefs.SetInt("SpinTime", 1);
        }
        UnityAnalyticsManager.Wheel_spinned();
    }
    /// <summary>
    /// Same start as Spin, but the spin-more button stays visible and isFreeSpin is left unchanged.
    /// </summary>
    public void FreeSpinAds()
    {

        closeButton.interactable = false;
        MapController.instance.audioMap.Pause();
        wheelMusic.volume = SettingSoundMusic.volumMusic;
        wheelMusic.Play();
        colliders.SetActive(false);
        StartCoroutine(DoSpin(spinTime, customAngle));
        spinButton.interactable = false;
        spineMore.interactable = false;
        spineMore.gameObject.SetActive(true);
    }
    public static bool spineBuyGem = false;
    public void Spin2gems(int gems, Action actionOncomple = null)
    {

        // Deducts the gems only when the balance covers them. Otherwise it offers a purchase if
        // online, or shows the no-internet popup.
        if (GameConstan.GetGem() >= gems)
        {
            GameConstan.AddGem(-gems, true);
            UnityAnalyticsManager.Whisk_spending(gems);
            spineBuyGem = true;
            closeButton.interactable = false;
            MapController.instance.audioMap.Pause();
            wheelMusic.volume = SettingSoundMusic.volumMusic;
            wheelMusic.Play();
            comeBack.SetActive(false);
            wheelTexture.color = Color.white;
            colliders.SetActive(false);
            StartCoroutine(DoSpin(spinTime, customAngle));
            spinButton.interactable = false;
            spinButton.gameObject.SetActive(false);
            spineMore.interactable = false;
            if (actionOncomple != null)
            {
                // Runs right after the coroutine starts, not when the wheel stops.
                actionOncomple.Invoke();
            }

        }
        else
        {
            if (SkeletonIRVExample.HasInternet())
            {
                GameSetting.ShowConfirmIAP(true);
            }
            else
            {
                GameSetting.showNoInternetPopup();
            }
        }
    }
    int fact;
    #endregion
    #region  ALGORITHM FOR AUTO PLAY

    private int FindProbability(int chance, int total)
    {
        // Integer division, for example a total of 10 and a chance of 5 gives 2.
        int result = total / (total - chance);
        return result;
    }
    /// <summary>
    /// Multiplies the shared fact field by number minus 1, then number minus 2, down to 1. Starting
    /// from fact 1, number 4 gives 3×2×1 = 6, so the result depends on fact's value before the
    /// call.
    /// </summary>
    private int factorial(int number)
    {
        if (number > 1)
        {
            fact = fact * (number - 1);
            number--;
            factorial(number);
        }
        return fact;
    }

    private int OnGetRandomNum(int max)
    {
        // The integer overload excludes max, so this returns a value from 1 to max minus 1.
        return UnityEngine.Random.Range(1, max);
    }

    #endregion

}
