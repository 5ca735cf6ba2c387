using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NewIAPSetup
{
    /// <summary>
    /// Keeps the store's products and buys them on BuyItem; ItemBought is raised only for a paid purchase.
    /// A timed offer ends that many minutes after the shop first shows it (IAPTimeEnded).
    /// </summary>
    public class IAPManager : SingletonBase<IAPManager>
    {
        [SerializeField] IAPInfo[] _packages;
        [SerializeField] NewIAPShop _shop;

        Dictionary<string, IAPInfo> _products = new Dictionary<string, IAPInfo>();
        Dictionary<string, float> _offerEnds = new Dictionary<string, float>();
        HashSet<string> _endedOffers = new HashSet<string>();
        DDEventManager<DDSportsEventManager>.GenericObserver _buyItemObserver;

        protected override void OnAwake()
        {
            base.OnAwake();
            for (int i = 0; i < _packages.Length; i++)
            {
                var info = _packages[i];
                _products[info.SkuEnum == SKUEnum.sku_custom ? info.SKU : info.SkuEnum.ToString()] = info;
            }
        }

        /// <summary>
        /// The products are set up in Awake; the shop builds its slots from them.
        /// </summary>
        void Start()
        {
            _shop.ShowSlots();
        }

        void OnEnable()
        {
            _buyItemObserver = DDSportsEventManager.AddObserver(() => "IAPManager", se =>
            {
                Buy(((string[])se.EventObject)[0]);
            }, DDSportsEvents.BuyItem);
        }

        void OnDisable()
        {
            if (_buyItemObserver != null && SingletonBase<DDEventManager<DDSportsEventManager>>.Instance != null)
            {
                DDSportsEventManager.RemoveObserver(_buyItemObserver, DDSportsEvents.BuyItem);
            }
            _buyItemObserver = null;
        }

        void Update()
        {
            List<string> ended = new List<string>();
            foreach (var offer in _offerEnds)
            {
                if (Time.time >= offer.Value)
                {
                    ended.Add(offer.Key);
                }
            }
            for (int i = 0; i < ended.Count; i++)
            {
                _offerEnds.Remove(ended[i]);
                _endedOffers.Add(ended[i]);
                DDSportsEventManager.AddSportsEvent(DDSportsEvents.IAPTimeEnded, ended[i]);
            }
        }

        /// <summary>
        /// On sale in the store, offer not ended, and a non-consumable not owned yet.
        /// </summary>
        public bool CanPurchaseProduct(string sku)
        {
            IAPInfo info;
            return _products.TryGetValue(sku, out info) && AppStore.GetProduct(sku) != null
                && !_endedOffers.Contains(sku) && !(info.NonConsumable && AppStore.HasReceipt(sku));
        }

        /// <summary>
        /// The shop showed the pack: a timed offer starts its clock.
        /// </summary>
        public void SawBundle(string sku)
        {
            if (_products[sku].MinutesTheOfferLasts > 0 && !_offerEnds.ContainsKey(sku) && !_endedOffers.Contains(sku))
            {
                _offerEnds[sku] = Time.time + _products[sku].MinutesTheOfferLasts * 60f;
            }
        }

        public string GetPriceAndCurrency(string sku)
        {
            var product = AppStore.GetProduct(sku);
            if (product == null)
            {
                return string.Empty;
            }
            return product.Price.ToString(CultureInfo.InvariantCulture) + " " + product.CurrencyCode;
        }

        void Buy(string sku)
        {
            if (!CanPurchaseProduct(sku))
            {
                return;
            }
            AppStore.Purchase(sku, (product, paid) =>
            {
                Debug.Log("Purchase of " + product + (paid ? " paid" : " not paid"));
                if (paid)
                {
                    DDSportsEventManager.AddSportsEvent(DDSportsEvents.ItemBought, product);
                }
            });
        }
    }
}
