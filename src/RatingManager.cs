// Which rating the game asks for after a counted win (GameManage.showRateCouter, from PlayerPrefs "RateSystem"):
// showRateStand ("OFF") the store's page (GameManage.showRateStand), else ("ON") the game's own rating popup
// (GameManage.ShowRatePopUp); GameWin shows it.
public static class RatingManager
{
    public static bool showRateStand;
}
