/*
 * Plain data holder for the amounts of coins, whisks, lollipops, boosters and infinite hearts in a
 * weekend quest reward.
 */
using UnityEngine;

public class ModelRewardQuestWeekend
{
    #region Variables
    public int coin;
    public int whisks;
    public int lollipop;
    public int boostFire;
    public int boostX2;
    public int boostFastCook;
    public int infiniteHeart;
    #endregion
}
