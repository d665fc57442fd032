// A bundle of rewards: coins, gems (whisk), boosts, endless tickets and infinite-heart time in seconds.
[System.Serializable]
public class ModelReward
{
    public int coin;
    public int whisk;
    public int boostIce;
    public int boostCake;
    public int boostServe;
    public int boostPan;
    public int boostX2;
    public int boostTime;
    public int infiniteHeart;
    public int tickets;
}
