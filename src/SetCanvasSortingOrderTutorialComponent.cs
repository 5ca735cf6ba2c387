/*
 * Raises a canvas above others while a tutorial runs: setup records its sorting layer and order
 * and marks the step done at once, start turns sorting override on and applies the configured
 * layer and order, and release writes the recorded values back.
 */
using UnityEngine;

/* ############################################################ */
public class SetCanvasSortingOrderTutorialComponent : TutorialComponent
{
    [SerializeField]
    private int     _sortingOrder;
    [SerializeField]
    private Canvas  _canvas;
    private int     _originalSortingOrder;
    [SerializeField]
    private string  _sortingLayer                               = "UI";
    private string  _originalLayer                              = string.Empty;

    /* ############################################################ */
    public override void SetupTutorialComponent()
    {
        // Done immediately, so this step never holds the tutorial back; the originals must be
        // captured here before start or release use them.
        IsCompleted = true;
        _originalSortingOrder = _canvas.sortingOrder;
        _originalLayer = _canvas.sortingLayerName;
    }

    /* ############################################################ */
    public override void StartTutorialComponent()
    {
        _canvas.overrideSorting = true;
        _canvas.sortingOrder = _sortingOrder;
        _canvas.sortingLayerName = _sortingLayer;
    }

    /* ############################################################ */
    public override void ReleaseTutorialComponent()
    {
        _canvas.sortingLayerName = _originalLayer;
        _canvas.sortingOrder = _originalSortingOrder;
    }
}
