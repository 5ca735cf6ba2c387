/*
 * Asset describing one purchasable package: its localization key, numeric id, SKU, the store id
 * for each platform, whether it is consumable, how long the offer lasts, which characters it
 * requires and what content it grants. Every value is set in the inspector and exposed through
 * read-only properties.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "IAPInfo",
    menuName = "SportsObjects/IAPInfo")]
[System.Serializable]
public class IAPInfo : ScriptableObject
{
    [SerializeField] private string _localizationKey;
    public string LocalizationKey => _localizationKey;

    // The identifier for the packages
    [SerializeField] private int _id = -1;
    /// <summary>
    /// Stays -1 on an asset whose id was never set in the inspector.
    /// </summary>
    public int Id => _id;

    [SerializeField] private SKUEnum _skuEnum;

    public SKUEnum SkuEnum => _skuEnum;

    [SerializeField] private string _sku = "-";
    public string SKU => _sku;

    // the storeId per store
    // For stores that you'll never have ids for use "-"
    [SerializeField] private string _androidStoreId = "-";

    public string AndroidStoreId => _androidStoreId;

    [SerializeField] private string _iOSStoreId = "-";

    public string iOSStoreId => _iOSStoreId;

    [SerializeField] private bool _nonConsumable = false;

    public bool NonConsumable => _nonConsumable;

    /// <summary>
    /// A value of 0 or less makes the offer unlimited in time, as the inspector header states.
    /// </summary>
    [SerializeField, Header("0 or less means unlimited")]
    private int minutesTheOfferLasts;

    public int MinutesTheOfferLasts => minutesTheOfferLasts;

    [SerializeField] 
    private List<CarID> requiredCharacters;

    public List<CarID> RequiredCharacters => requiredCharacters;
    
    [SerializeField] 
    IAPContent[] _contentPackage;
    public IAPContent[] ContentPackage => _contentPackage;
}
