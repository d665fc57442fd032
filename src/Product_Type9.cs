// An item of the ice cream restaurant's upgrade screen.
public enum Product_Type9
{
    WafflePan,
    CookiePan,
    WaffleDish,
    CookieDish,
    Waffle,
    CreamWaffle,
    CookieDough,
    Sauce,
    Cherry,
    Beer,
    BeerMachine,
    CreamCookie,
    Chocolate,
    Sprinkes
}
