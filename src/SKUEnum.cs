/// <summary>
/// Store product ids; sku_custom means the IAPInfo's own SKU.
/// </summary>
public enum SKUEnum
{
    sku_custom,
    coins_small,
    coins_large,
    no_ads
}
