// An item of the cake shop restaurant's upgrade screen.
public enum Product_Type8
{
    PanCake,
    PanCanolli,
    DishCake,
    DishCanolli,
    Vanilla,
    Strawberry,
    ChocolateFlake,
    WhiteIcing,
    Blueburry,
    PinkIcing,
    Cream,
    Canolli,
    ChocolateIcing,
    CreamMachine
}
