/*
 * Shows one progression slot as full or empty: setting IsSlotEnabled stores the flag and at once
 * swaps the sprite on the Image of the same GameObject to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressionSlot : MonoBehaviour {
    [SerializeField]
    Sprite _fullSlotSprite;
    [SerializeField]
    Sprite _emptySlotSprite;

    bool _isSlotEnabled;

    public bool IsSlotEnabled {
        get {
            return _isSlotEnabled;
        }
        set {
            _isSlotEnabled = value;
            UpdateSlotVisuals();
        }
    }

    void UpdateSlotVisuals() {
        GetComponent<Image>().sprite = _isSlotEnabled ? _fullSlotSprite : _emptySlotSprite;
    }
}
