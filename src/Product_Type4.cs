// An item of the Sushi restaurant's upgrade screen.
public enum Product_Type4
{
    PanSushi,
    PanSoup,
    Soup,
    DishSushi,
    Rice,
    Seaweed,
    Tuna,
    Salmon,
    Avocado,
    Wasabi,
    Ginger,
    Onion,
    Tea,
    TeaMachine
}
