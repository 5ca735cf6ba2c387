using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player a yes/no question; each button runs its delegate, then closes the dialog.
/// </summary>
public class NotificationDialog : Dialog<NotificationDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _textLabel = null;
    [SerializeField] private Button _yesButton = null;
    [SerializeField] private Button _noButton = null;
    #endregion

    #region Methods
    public void Show(string text, Action onAccept, Action onDecline)
    {
        _textLabel.text = text;
        _yesButton.onClick.AddListener(() => Answer(onAccept));
        _noButton.onClick.AddListener(() => Answer(onDecline));
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }

    private void Answer(Action answer)
    {
        answer();
        SingletonBase<DialogManager>.Instance.CloseDialog();
    }
    #endregion
}
