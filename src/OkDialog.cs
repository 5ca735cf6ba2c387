/*
 * Fills the dialog's label with a localized message, then queues the dialog with the
 * DialogManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with an OK button.
/// </summary>
public class OkDialog : Dialog<OkDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _messageLabel = null;
    #endregion

    #region Methods
    public void Show(string messageKey)
    {
        // A missing key shows as the key itself.
        _messageLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(messageKey);
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
