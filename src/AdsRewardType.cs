namespace GameSupport
{
    // What a rewarded ad is watched for.
    public enum AdsRewardType
    {
        Spin
    }
}
