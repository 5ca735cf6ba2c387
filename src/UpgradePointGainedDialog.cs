using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player a car gained upgrade points.
/// </summary>
public class UpgradePointGainedDialog : Dialog<UpgradePointGainedDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _carLabel = null;
    [SerializeField] private Text _pointsLabel = null;
    #endregion

    #region Methods
    /// <summary>
    /// data: 0: car id, 1: points gained.
    /// </summary>
    public void Show(int[] data)
    {
        _carLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(SingletonBase<GameManager>.Instance.GetCar(data[0]).localizationKey);
        _pointsLabel.text = "+" + data[1];
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
