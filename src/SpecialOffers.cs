/// <summary>
/// The kinds of special offer.
/// </summary>
public enum SpecialOffers
{
    None,
    StarterPack,
    WeekendDeal
}
