using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bobblehead's promotions from Resources/Promotions ("id;maxShows;textKey,textKey" lines),
/// offered in turn, each while it has shows left.
/// </summary>
public class PromotionManager
{
    private const string NextIndexKey = "PromotionNextIndex";

    private List<Utils.PromotionItem> _items;

    private int _nextIndex = -1;

    /// <summary>
    /// Picks the first item with shows left, starting after the last consumed one.
    /// </summary>
    public void SetupNextPromotionItem()
    {
        if (_items == null)
        {
            Load();
        }

        _nextIndex = -1;
        int start = PlayerPrefs.GetInt(NextIndexKey, 0);
        for (int i = 0; i < _items.Count; i++)
        {
            int index = (start + i) % _items.Count;
            if (_items[index].IsAvailable())
            {
                _nextIndex = index;
                return;
            }
        }
    }

    public bool IsNextPromotionItemAvailable()
    {
        return _nextIndex >= 0;
    }

    public Utils.PromotionItem GetNextPromotionItem()
    {
        return _nextIndex >= 0 ? _items[_nextIndex] : null;
    }

    public void ConsumeNextPromotionItem()
    {
        PlayerPrefs.SetInt(NextIndexKey, _nextIndex + 1);
        _nextIndex = -1;
    }

    private void Load()
    {
        _items = new List<Utils.PromotionItem>();
        foreach (string line in Resources.Load<TextAsset>("Promotions").text.Split('\n'))
        {
            string[] parts = line.Trim().Split(';');
            if (parts.Length == 3)
            {
                _items.Add(new Utils.PromotionItem { id = int.Parse(parts[0]), maxShows = int.Parse(parts[1]), textKeys = new List<string>(parts[2].Split(',')) });
            }
        }
    }
}
