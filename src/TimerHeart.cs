// The hearts' refill timer and the infinite hearts. A lost or quit level costs a heart; below GameConstan.maxHeart
// one comes back every timeHeart seconds (PlayerPrefs "TimeHeart": when the next one comes, also while the game is
// closed). Infinite hearts cost nothing: until PlayerPrefs "TimeInfiniteHeart" (the time rewards give,
// ModelReward.infiniteHeart seconds) and every day in HeartManager's free hour. On the map the countdown of either
// goes to TopBarMap.count.
using System;
using GameSupport;
using UnityEngine;

public class TimerHeart : MonoBehaviour
{
    public static TimerHeart intance;
    public static HEART_INFINITE heartInfinite = HEART_INFINITE.NONE;
    // Seconds for a heart to come back.
    public const int timeHeart = 1800;

    private void Awake()
    {
        intance = this;
    }

    // Starts the map's timer: the hearts that came back while away are given, then the countdown runs.
    public void LoadTimeBurn()
    {
        CancelInvoke("OnCountDown");
        InvokeRepeating("OnCountDown", 0f, 0.5f);
    }

    private void OnCountDown()
    {
        OnRefillHeart();
        TimeSpan time = TimeSpan.Zero;
        if (CanInfiniteHeart())
        {
            if (heartInfinite == HEART_INFINITE.REWARD)
            {
                time = DateTime.Parse(PlayerPrefs.GetString("TimeInfiniteHeart")) - DateTime.Now;
            }
            else
            {
                time = TimeSpan.FromSeconds(HeartManager.Instance.TotalSeconds());
            }
        }
        else if (PlayerPrefs.HasKey("TimeHeart"))
        {
            time = DateTime.Parse(PlayerPrefs.GetString("TimeHeart")) - DateTime.Now;
        }
        if (TopBarMap.instance)
        {
            TopBarMap.instance.count = time.TotalSeconds > 0 ? ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" +
                time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0') : string.Empty;
            TopBarMap.instance.updateHeart();
        }
    }

    // Gives the hearts whose time has come and keeps the time of the next one (none when full).
    private static void OnRefillHeart()
    {
        if (GameConstan.GetHeart() >= GameConstan.maxHeart)
        {
            PlayerPrefs.DeleteKey("TimeHeart");
            return;
        }
        if (!PlayerPrefs.HasKey("TimeHeart"))
        {
            PlayerPrefs.SetString("TimeHeart", DateTime.Now.AddSeconds(timeHeart).ToString());
            return;
        }
        DateTime timeNext = DateTime.Parse(PlayerPrefs.GetString("TimeHeart"));
        while (timeNext <= DateTime.Now && GameConstan.GetHeart() < GameConstan.maxHeart)
        {
            GameConstan.AddHeart(1);
            timeNext = timeNext.AddSeconds(timeHeart);
        }
        if (GameConstan.GetHeart() >= GameConstan.maxHeart)
        {
            PlayerPrefs.DeleteKey("TimeHeart");
        }
        else
        {
            PlayerPrefs.SetString("TimeHeart", timeNext.ToString());
        }
    }

    // A lost or quit level: one heart less, unless infinite hearts run.
    public static void Sub_1Heart()
    {
        if (CanInfiniteHeart())
        {
            return;
        }
        OnRefillHeart();
        GameConstan.AddHeart(-1);
        OnRefillHeart();
    }

    public static bool CanInfiniteHeart()
    {
        if (PlayerPrefs.HasKey("TimeInfiniteHeart") && DateTime.Parse(PlayerPrefs.GetString("TimeInfiniteHeart")) > DateTime.Now)
        {
            heartInfinite = HEART_INFINITE.REWARD;
        }
        else if (HeartManager.Instance.TotalSeconds() > 0)
        {
            heartInfinite = HEART_INFINITE.DAILY_HOUR;
        }
        else
        {
            heartInfinite = HEART_INFINITE.NONE;
        }
        return heartInfinite != HEART_INFINITE.NONE;
    }

    // A reward's infinite-heart seconds, added to the time still running.
    public static void AddTimeInfiniteHeart(int seconds)
    {
        if (seconds <= 0)
        {
            return;
        }
        DateTime timeEnd = DateTime.Now;
        if (PlayerPrefs.HasKey("TimeInfiniteHeart") && DateTime.Parse(PlayerPrefs.GetString("TimeInfiniteHeart")) > timeEnd)
        {
            timeEnd = DateTime.Parse(PlayerPrefs.GetString("TimeInfiniteHeart"));
        }
        PlayerPrefs.SetString("TimeInfiniteHeart", timeEnd.AddSeconds(seconds).ToString());
        CanInfiniteHeart();
    }
}
