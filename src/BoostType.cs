// The random boost reward of a daily goal, saved as an int.
public enum BoostType
{
    BoostCake = 1,
    BoostIce = 2,
    BoostServe = 3,
    BoostX2 = 4,
    FastCook = 5,
    NoFire = 6,
    WhiskBooster = 7
}
