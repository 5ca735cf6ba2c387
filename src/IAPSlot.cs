using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pack in the shop: its buy buttons, its price labels and a detail view that opens and closes.
/// </summary>
public class IAPSlot : MonoBehaviour
{
    [SerializeField] IAPPackID _iapPackID;
    [SerializeField] GameObject _details;
    [SerializeField] AnimationScriptable _closeAnimation;
    [SerializeField] IapShopElement[] _shopElements;

    public List<Button> Interactions;
    public List<Text> Prices;

    bool _isSlotActive;

    public string SlotDataInfo { get; set; }
    public int SlotID { get; set; }
    public IAPPackID IAPPackID { get { return _iapPackID; } }
    public bool IsSlotActive { get { return _isSlotActive; } }

    /// <summary>
    /// Places the slot in its layout area, the padding kept inside it.
    /// </summary>
    public void SetAnchorPoints(AnchorPoints anchorPoints, Vector2 paddingMin, Vector2 paddingMax)
    {
        var rect = (RectTransform)transform;
        rect.anchorMin = new Vector2(anchorPoints._minX, anchorPoints._minY);
        rect.anchorMax = new Vector2(anchorPoints._maxX, anchorPoints._maxY);
        rect.offsetMin = paddingMin;
        rect.offsetMax = -paddingMax;
    }

    /// <summary>
    /// Opens the detail view with its elements; the shop takes this as its active slot.
    /// </summary>
    public void OpenIAPSlot()
    {
        _isSlotActive = true;
        _details.SetActive(true);
        for (int i = 0; i < _shopElements.Length; i++)
        {
            _shopElements[i].EnableIAPShopElement();
        }
        GetComponentInParent<NewIAPShop>().ActiveSlot = this;
    }

    public void CloseIAPSlot()
    {
        StartCoroutine(GetCloseSlotRoutine());
    }

    /// <summary>
    /// The details get back the scale they had before the close animation, for the next opening.
    /// </summary>
    public IEnumerator GetCloseSlotRoutine()
    {
        Vector3 detailsScale = _details.transform.localScale;
        yield return StartCoroutine(_closeAnimation.AnimationRoutine(_details.transform));
        for (int i = 0; i < _shopElements.Length; i++)
        {
            _shopElements[i].DisableIAPShopElement();
        }
        _details.SetActive(false);
        _details.transform.localScale = detailsScale;
        _isSlotActive = false;
        var shop = GetComponentInParent<NewIAPShop>();
        if (shop.ActiveSlot == this)
        {
            shop.ActiveSlot = null;
        }
    }
}
