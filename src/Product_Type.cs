// An item of the burger restaurant's upgrade screen.
public enum Product_Type
{
    Round_Pan,
    Dish_Bugger,
    Burger,
    Meat,
    Tomato,
    Bacon,
    Coke,
    Soda,
    Chesse,
    Lettuce
}
