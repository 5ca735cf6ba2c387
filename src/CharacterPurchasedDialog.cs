/*
 * Fills the label with the localized name of the car that GameManager lists for the id, then
 * queues the dialog with DialogManager instead of showing it at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player a car was gained.
/// </summary>
public class CharacterPurchasedDialog : Dialog<CharacterPurchasedDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _carLabel = null;
    #endregion

    #region Methods
    public void Show(int carId)
    {
        _carLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(SingletonBase<GameManager>.Instance.GetCar(carId).localizationKey);
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
