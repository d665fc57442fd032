// An item of the Donut restaurant's upgrade screen.
public enum Product_Type2
{
    PanDonut,
    DishDonut,
    Vanilla,
    Chocolate,
    ChocolateIcing,
    Sugar,
    Jelly,
    Swirl,
    Holes,
    HoleMachine,
    Coffe,
    CoffeMachine
}
