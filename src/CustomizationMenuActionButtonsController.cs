/*
 * Shows at most one child action button at a time, matching a skin's unlock type, and sets a
 * localized hint text for that type. Initialise must run first, because it gathers and hides the
 * buttons and ShowButton uses the array it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationMenuActionButtonsController : MonoBehaviour
{
    [SerializeField]
    [Header("components")]
    private Text                             _infoLabel;

    private CustomizationMenuActionButton[]  _actionButtons;
    private CustomizationMenuActionButton    _activeButton;
    
    public void Initialise()
    {
        if (_infoLabel == null)
        {
            // Falls back to the first child Text if none was assigned.
            _infoLabel = GetComponentInChildren<Text>();
        }

        _actionButtons = GetComponentsInChildren<CustomizationMenuActionButton>();
        for (int i = 0; i < _actionButtons.Length; i++)
        {
            _actionButtons[i].HideButton(false);
        }
    }

    public void Release()
    {
    }

    public void ShowButton(SkinUnlockType skinUnlockType, SkinGroups skinGroup, string skinId)
    {
        // The previous button is hidden before a new one is chosen.
        if (_activeButton != null)
        {
            _activeButton.HideButton();
        }

        for (int i = 0; i < _actionButtons.Length; i++)
        {
            CustomizationMenuActionButton button = _actionButtons[i];

            // The first button with a matching type is used; if none matches, _activeButton still
            // refers to the previous, now hidden button.
            if (button.SkinUnlockType == skinUnlockType)
            {
                _activeButton = button;
                button.CurrentSkinId = skinId;
                button.CurrentSkinGroup = skinGroup;
                button.ShowButton(true);
                break;
            }
        }

        // The hint comes from localization keys; None and unknown types clear it.
        switch (skinUnlockType)
        {
            case SkinUnlockType.None:
                _infoLabel.text = string.Empty;
                break;
            case SkinUnlockType.Achievement:
                _infoLabel.text = SingletonBase<LocalizationManager>.Instance.GetString("get_guide_upgrade");
                break;
            case SkinUnlockType.IAP:
                _infoLabel.text = SingletonBase<LocalizationManager>.Instance.GetString("get_guide_shop");
                break;
            case SkinUnlockType.PrizeMachine:
                _infoLabel.text = SingletonBase<LocalizationManager>.Instance.GetString("get_guide_prize_machine");
                break;
            case SkinUnlockType.Tournament:
                _infoLabel.text = SingletonBase<LocalizationManager>.Instance.GetString("unlock_from_tournament");
                break;
            default:
                _infoLabel.text = string.Empty;
                break;
        }
    }

    public void HideActionButtons()
    {
        if (_activeButton != null)
        {
            _activeButton.HideButton();
        }

        // With the reference cleared, the next ShowButton has nothing to hide.
        _activeButton = null;
    }
}
