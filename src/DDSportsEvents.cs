/// <summary>
/// Content and store events; the hub keys them by member name.
/// </summary>
public enum DDSportsEvents
{
    Car_Gained,
    Car_Skin_Gained,
    Car_Outfit_Gained,
    Level_Gained,
    MaxTickets_Gained,
    Upgrade_Points_Gained,
    BuyItem,
    ItemBought,
    IAPTimeEnded
}
