using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from Resources/Localization ("key=value" lines).
/// </summary>
public class LocalizationManager : SingletonBase<LocalizationManager>
{
    private Dictionary<string, string> _strings = new Dictionary<string, string>();

    protected override void OnAwake()
    {
        base.OnAwake();
        TextAsset file = Resources.Load<TextAsset>("Localization");
        foreach (string line in file.text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
            {
                _strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
            }
        }
    }

    /// <summary>
    /// The text of the key, or the key itself when there is none.
    /// </summary>
    public string GetString(string key)
    {
        string value;
        return _strings.TryGetValue(key, out value) ? value : key;
    }

    public string GetFormattedString(string key, params object[] args)
    {
        return string.Format(GetString(key), args);
    }
}
