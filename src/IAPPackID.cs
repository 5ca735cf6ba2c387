/// <summary>
/// The shop's packs.
/// </summary>
public enum IAPPackID
{
    CoinChallenger,
    CoinChampion,
    StarterPack,
    FreeCoins,
}
