// The map's free coins / free gem panel: while it is open, an ad watched there (reward1Gem) gives 100 coins or a gem.
using UnityEngine;

public class FreeCoinGem : MonoBehaviour
{
    public static FreeCoinGem intance;

    private void Awake()
    {
        intance = this;
    }
}
