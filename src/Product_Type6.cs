// An item of the Pizza restaurant's upgrade screen.
public enum Product_Type6
{
    OvenPizza,
    DishPizza,
    BunPizza,
    Mozarella,
    Peppers,
    Sauce,
    Cola,
    ColaMachine,
    Pepperoni,
    Mushrooms,
    ChickenMachine,
    Chicken
}
