/*
 * Fills the title and description labels from two localization keys, then queues the dialog with
 * the DialogManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A title and a description with an OK button.
/// </summary>
public class OkWithDescDialog : Dialog<OkWithDescDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _titleLabel = null;
    [SerializeField] private Text _descriptionLabel = null;
    #endregion

    #region Methods
    public void Show(string titleKey, string descriptionKey)
    {
        // Each key is looked up on its own; a key without text shows as itself.
        _titleLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(titleKey);
        _descriptionLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(descriptionKey);
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
