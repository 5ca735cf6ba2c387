using UnityEngine;

/// <summary>
/// The main menu screen's own buttons.
/// </summary>
public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private string _facebookPageUrl;

    [SerializeField]
    private DailyRewardPopup _dailyRewardPopup;

    /// <summary>
    /// Shows today's daily reward, if any, and asks for notifications.
    /// </summary>
    private void Start()
    {
        DailyRewardPopup popup = SingletonBase<GameManager>.Instance.PlayerData.DailyReward.TryGetDailyRewardPopup(_dailyRewardPopup);
        if (popup != null)
        {
            popup.gameObject.SetActive(true);
        }
        NotificationHandler.AskNotifications();
    }

    public void FacebookLikeClicked()
    {
        Application.OpenURL(_facebookPageUrl);
    }
}
