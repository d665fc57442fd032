// The chances of each boost as the random reward of a hard daily goal: cumulative percents, each the upper bound
// of its boost's share of Random.Range(0, 100).
public class ModelRewardPercent
{
    public int boostCakePercent;
    public int boostIcePercent;
    public int boostServePercent;
    public int boostX2Percent;
    public int boostTimePercent;
    public int boostPanPercent;
}
