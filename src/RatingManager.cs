// Which rating the game asks for (GameManage.showRateCouter, from PlayerPrefs "RateSystem"): the game's own rating
// popup (showRateStand) or the store's review ("ON").
public static class RatingManager
{
    public static bool showRateStand;
}
