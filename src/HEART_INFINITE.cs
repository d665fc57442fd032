namespace GameSupport
{
    // Whether infinite hearts are running (TimerHeart.heartInfinite).
    public enum HEART_INFINITE
    {
        NONE
    }
}
