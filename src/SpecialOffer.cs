/*
 * Asset linking a special-offer type to the prefab that displays it and to the purchase info it
 * sells.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpecialOffer", menuName = "SportsObjects/SpecialOffer")]
public class SpecialOffer : ScriptableObject {

	[SerializeField] SpecialOffers offer;
    [SerializeField] GameObject offerObject;
    [SerializeField] IAPInfo info;

    public SpecialOffers Offer { get { return offer; } }
    public GameObject OfferObject { get { return offerObject; } }
    public IAPInfo Info { get { return info; } }
}
