using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player a level was unlocked.
/// </summary>
public class LevelPurchasedDialog : Dialog<LevelPurchasedDialog>
{
    #region Unity Inspector Variables
    [SerializeField] private Text _levelLabel = null;
    #endregion

    #region Methods
    public void Show(int levelId)
    {
        _levelLabel.text = levelId.ToString();
        SingletonBase<DialogManager>.Instance.QueueDialog(this);
    }
    #endregion
}
