// Where the IAP store was opened from.
public enum IAP_State
{
    IAP_store_opened_customization_screen,
    IAP_store_opened_during_gameplay
}
