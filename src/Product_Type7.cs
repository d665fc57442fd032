// An item of the Deli restaurant's upgrade screen.
public enum Product_Type7
{
    SubwayPan,
    DonutPan,
    SubwayDish,
    DonutDish,
    Bun,
    Donut,
    Salad,
    Meat,
    Cola,
    ColaMachine,
    Cheese,
    Tomato,
    SoupMachine,
    Soup
}
