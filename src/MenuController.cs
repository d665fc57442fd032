using UnityEngine;

// Counters that pace the popups between levels (remote settings in the store build, fixed here):
// the rate popup after RateCounter1 and 2*RateCounter1 wins, then every RateCounter2; an interstitial every
// AdsCounter level ends; the starter pack offer every SPCounter; ComingSoon_Click taps on "coming soon".
public class MenuController : MonoBehaviour
{
    public static int RateCounter1 = 3;
    public static int RateCounter2 = 5;
    public static int AdsCounter = 3;
    public static int SPCounter = 5;
    public static int ComingSoon_Click = 3;
}
