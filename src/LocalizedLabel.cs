using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Text that shows a localization key's text with values filled in.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizedLabel : MonoBehaviour
{
    [SerializeField]
    private string _key;

    private string[] _replace = new string[0];

    private void OnEnable()
    {
        if (!string.IsNullOrEmpty(_key))
        {
            Refresh();
        }
    }

    public void SetKey(string key, string[] replace)
    {
        _key = key;
        _replace = replace ?? new string[0];
        Refresh();
    }

    private void Refresh()
    {
        GetComponent<Text>().text = LocalizationManager.Instance.GetFormattedString(_key, _replace);
    }
}
