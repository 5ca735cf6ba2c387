/*
 * Builds a vertical list of special technique items at Start from inspector entries, each pairing
 * title and description localization keys with an icon. It sizes this object's RectTransform to
 * one item height per entry and instantiates the prefab as a child for each entry. Each child is
 * filled with localized text and anchored into an equal horizontal band, counting from the top.
 * Text is looked up only once, so later localization changes are not shown.
 */
using System;
using UnityEngine;

public class SecretSoccerSpecialTechniqueContent : MonoBehaviour {
    /// <summary>
    /// Serializable so the entries can be edited in the inspector; the accessors expose them
    /// read-only.
    /// </summary>
    [Serializable]
    private struct SpecialTechniqueEntry {
        #region SerializeFields
        [SerializeField]
        string _titleLocalizationKey;

        [SerializeField]
        Sprite _techniqueIcon;

        [SerializeField]
        string _descriptionLocalizationKey;
        #endregion

        #region Accessors
        public string TitleLocalizationKey {
            get {
                return _titleLocalizationKey;
            }
        }

        public Sprite TechniqueIcon {
            get {
                return _techniqueIcon;
            }
        }

        public string DescriptionLocalizationKey {
            get {
                return _descriptionLocalizationKey;
            }
        }
        #endregion
    }

    #region SerializeFields
    [SerializeField]
    GameObject _specialTechniqueItemPrefab;

    [SerializeField]
    SpecialTechniqueEntry[] _techniqueEntries;

    [SerializeField]
    RectTransform _contentTransform;

    [SerializeField]
    float _itemHeight = 220;
    #endregion

    #region Unity Methods
    void Start() {
        RectTransform scrollContentRectTransform = GetComponent<RectTransform>();
        Vector2 sizeDelta = scrollContentRectTransform.sizeDelta;
        // For example, 4 entries at the default 220 give a height of 880. No entries give a height
        // of 0 and create no items.
        float scaledItemHeight = _techniqueEntries.Length * _itemHeight;

        // Content height is one item height per entry.
        scrollContentRectTransform.sizeDelta = new Vector2(sizeDelta.x, scaledItemHeight);

        for (int i = 0; i < _techniqueEntries.Length; i++) {
            // The prefab needs both a RectTransform and a SecretSoccerSpecialTechniqueItem, or the
            // following lines hit null references.
            GameObject instantiatedSpecialTechniqueItem = Instantiate(_specialTechniqueItemPrefab, Vector3.zero, Quaternion.identity, transform);
            RectTransform specialTechniqueItemTransform = instantiatedSpecialTechniqueItem.GetComponent<RectTransform>();
            SecretSoccerSpecialTechniqueItem specialTechniqueItem = instantiatedSpecialTechniqueItem.GetComponent<SecretSoccerSpecialTechniqueItem>();
            SpecialTechniqueEntry entry = _techniqueEntries[i];

            specialTechniqueItem.InitSpecialTechniqueItem(SingletonBase<LocalizationManager>.Instance.GetString(entry.TitleLocalizationKey), entry.TechniqueIcon, SingletonBase<LocalizationManager>.Instance.GetString(entry.DescriptionLocalizationKey));
            specialTechniqueItemTransform.localScale = new Vector3(1, 1, 1);
            // Item i takes the band from 1 - (i+1)/N to 1 - i/N of the parent's height. With 4
            // entries, item 1 spans 0.5 to 0.75.
            specialTechniqueItemTransform.anchorMax = new Vector2(1, 1 - (float)i / _techniqueEntries.Length);
            specialTechniqueItemTransform.anchorMin = new Vector2(0, 1 -(float)(i+1) / _techniqueEntries.Length);
            // Zero offsets make the item fill its anchor band exactly.
            specialTechniqueItemTransform.offsetMax = new Vector2(0, 0);
            specialTechniqueItemTransform.offsetMin = new Vector2(0, 0);
        }
    }
    #endregion
}
