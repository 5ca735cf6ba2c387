// Stand-in for the platform app store: products on sale with their prices, and purchases that stay unpaid unless the host pays them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
    /// <summary>
    /// A product on sale.
    /// </summary>
    public class Product
    {
        public string Id;
        public decimal Price;
        public string CurrencyCode;
    }

    static readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
    static readonly HashSet<string> _paying = new HashSet<string>();
    static readonly HashSet<string> _receipts = new HashSet<string>();

    static AppStore()
    {
        UnityHost.Resetting += () =>
        {
            _products.Clear();
            _paying.Clear();
            _receipts.Clear();
        };
    }

    /// <summary>
    /// Host: puts a product on sale.
    /// </summary>
    public static void AddProduct(string id, decimal price, string currencyCode)
    {
        _products[id] = new Product { Id = id, Price = price, CurrencyCode = currencyCode };
    }

    /// <summary>
    /// Host: the player pays the next purchase of this product.
    /// </summary>
    public static void Pay(string id)
    {
        _paying.Add(id);
    }

    public static Product GetProduct(string id)
    {
        Product product;
        return _products.TryGetValue(id, out product) ? product : null;
    }

    /// <summary>
    /// A paid purchase of this product was made.
    /// </summary>
    public static bool HasReceipt(string id)
    {
        return _receipts.Contains(id);
    }

    /// <summary>
    /// Answers paid only for a product on sale that the host paid; otherwise unpaid.
    /// </summary>
    public static void Purchase(string id, Action<string, bool> onResult)
    {
        bool paid = _products.ContainsKey(id) && _paying.Remove(id);
        if (paid)
        {
            _receipts.Add(id);
        }
        onResult(id, paid);
    }
}
