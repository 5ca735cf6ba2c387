using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player the ticket maximum went up.
/// </summary>
public class MaximumTicketsPurchasedDialog : Dialog<MaximumTicketsPurchasedDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _amountLabel = null;
    #endregion

    #region Methods
    public void Show(int amount)
    {
        _amountLabel.text = amount.ToString();
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
