// An item of the Seafood restaurant's upgrade screen.
public enum Product_Type5
{
    FishPan,
    ShrimpPan,
    FishPlate,
    ShrimpPlate,
    Fish,
    Shrimp,
    Salad,
    Mazine,
    Cola,
    ColaMachine,
    Lemon,
    Lettuce,
    SoupMachine,
    Soup
}
