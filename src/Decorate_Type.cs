// A decoration slot of a restaurant (IdItem 1..5 of the Decorate tables, in this order).
public enum Decorate_Type
{
    LeftCounter,
    RightCounter,
    Table,
    Flower,
    Machine,
    Chair
}
