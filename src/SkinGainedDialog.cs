using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player a skin was gained for a car.
/// </summary>
public class SkinGainedDialog : Dialog<SkinGainedDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _carLabel = null;
    [SerializeField] private Text _skinLabel = null;
    [SerializeField] private Text _skinGroupLabel = null;
    #endregion

    #region Methods
    /// <summary>
    /// data: 0: car id number, 1: skin name key, 2: SkinGroups name.
    /// </summary>
    public void Show(string[] data)
    {
        _carLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(SingletonBase<GameManager>.Instance.GetCar(int.Parse(data[0])).localizationKey);
        _skinLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(data[1]);
        _skinGroupLabel.text = SingletonBase<LocalizationManager>.Instance.GetString(data[2]);
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
