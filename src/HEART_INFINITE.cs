namespace GameSupport
{
    // Whether infinite hearts are running (TimerHeart.heartInfinite), and why: the time a reward gave (ModelReward.infiniteHeart)
    // or the daily free hour (HeartManager).
    public enum HEART_INFINITE
    {
        NONE,
        REWARD,
        DAILY_HOUR
    }
}
