using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily reward pop-up: the day of the streak and when the next reward unlocks.
/// </summary>
public class DailyRewardPopup : MonoBehaviour
{
    #region Unity Inspector Variables
    [SerializeField] private Text _dayLabel = null;
    [SerializeField] private Text _nextRewardLabel = null;
    #endregion

    #region Methods
    public void Init(int consecutiveDays, DateTime nextRewardTime)
    {
        _dayLabel.text = consecutiveDays.ToString();
        _nextRewardLabel.text = nextRewardTime.ToString("g");
    }
    #endregion
}
