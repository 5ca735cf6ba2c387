/// <summary>
/// Icon of a prize tier; Custom uses the tier's custom icon name.
/// </summary>
public enum PrizeIcon
{
    Coins,
    Tickets,
    UpgradePoints,
    Skin,
    Custom
}
