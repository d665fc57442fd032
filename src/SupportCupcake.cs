// The cupcake (lollipop) boost count; GameConstan keeps it.
public static class SupportCupcake
{
    public static void AddNumberCupcake(int quantity)
    {
        GameConstan.AddNumberCupcake(quantity);
    }
}
