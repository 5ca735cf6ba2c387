/*
 * Fills one technique row with already-localized title and description text and an icon. It keeps
 * the icon's aspect ratio so the sprite is not stretched to the image's rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretSoccerSpecialTechniqueItem : MonoBehaviour {
    #region SerializeFields
    [SerializeField]
    Text _titleLabel;

    [SerializeField]
    Image _iconImage;

    [SerializeField]
    Text _descriptionLabel;
    #endregion

    #region Methods
    public void InitSpecialTechniqueItem(string titleText, Sprite iconImage, string descriptionText) {
        _titleLabel.text = titleText;
        _iconImage.sprite = iconImage;
        _iconImage.preserveAspect = true;
        _descriptionLabel.text = descriptionText;
    }
    #endregion
}
