// An item of the boost shop; the names are saved in PlayerPrefs (ITEM_SALE_BOOST).
public enum KindBoost
{
    Boost1,
    Boost2,
    Boost3,
    BoostTimer,
    BoostCustomer,
    BoostHeart,
    BoostIce,
    BoostCake,
    BoostServeFast,
    TicketEndless
}
