using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dark layer of the first-time flow: highlighted objects are drawn above it.
/// </summary>
public class OnboardingBlackLayerV2 : Utils.SingletonBase<OnboardingBlackLayerV2>
{
    // The dark full-screen image, shown while something is highlighted.
    [SerializeField]
    private GameObject _layer;

    [SerializeField]
    private int _highlightSortingOrder = 100;

    private List<Canvas> _highlights = new List<Canvas>();

    /// <summary>
    /// A Canvas of its own lifts the object above the layer; its GraphicRaycaster lets it take clicks.
    /// </summary>
    public void AddToHighlight(GameObject go)
    {
        Canvas canvas = go.AddComponent<Canvas>();
        go.AddComponent<GraphicRaycaster>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = _highlightSortingOrder;
        _highlights.Add(canvas);
        _layer.SetActive(true);
    }

    public void ResetHighlight()
    {
        foreach (Canvas canvas in _highlights)
        {
            Destroy(canvas.GetComponent<GraphicRaycaster>());
            Destroy(canvas);
        }
        _highlights.Clear();
        _layer.SetActive(false);
    }
}
