// Whether the player left the endless goal popup to decorate or upgrade a restaurant.
public enum State_Endless
{
    Normal,
    Upgrade
}
