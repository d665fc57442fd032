// An item of the Mexican restaurant's upgrade screen.
public enum Product_Type1
{
    Pan_Burrito,
    Pan_Taco,
    Dish_Burrito,
    Dish_Taco,
    Burrito,
    Taco,
    MeatBurrito,
    MeatTaco,
    Salad,
    Cheese,
    Soda,
    Rice,
    Tomato,
    Guacamole,
    SodaMachine,
    GuacamoleMachine
}
