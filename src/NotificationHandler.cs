using System;
using UnityEngine;

public static class NotificationHandler
{
    /// <summary>
    /// The enum names are the keys in notificationIDs, so renaming a member orphans its stored id.
    /// Every member is iterated in ApplyAllNotifications. Members with no case there (max_id,
    /// tickets, two_day_notice) schedule nothing.
    /// </summary>
    public enum SportsNotifications
    {
        max_id,
        tickets,
        two_day_notice,
        week_notice,
        debug,
        energy,
        one_day_notice,
        thirty_day_notice
    };

    /// <summary>
    /// These are long so minutes convert to milliseconds without int overflow. Example: 30 days is
    /// 43200 min, which is 2,592,000,000 ms, above int.MaxValue (2,147,483,647).
    /// </summary>
    public static long SECONDSTOMINUTE = 60;    // 60 seconds in a min
    public static long MSTOSECONDS = 1000;      // 1000 ms in a sec

    /// <summary>
    /// Shows the prompt only when all of these hold: the first-time flow is done, UseNotifications
    /// is not -1, the player was not already asked, and in release builds more than 5 days have
    /// passed since the last decline. PlayerPrefs.GetInt returns 0 for a missing key, so an unset
    /// preference does not block.
    /// </summary>
    public static void AskNotifications()
    {
        if (!SingletonBase<GameManager>.Instance.PlayerData.FirstTimeFlowDone)
        {
            return;
        }

        if (PlayerPrefs.GetInt("UseNotifications") == -1)
        {
            return;
        }


        if (SingletonBase<GameManager>.Instance.PlayerData.pushNotificationPermissionAsked)
        {
            return;
        }

        if (!Debug.isDebugBuild)
        {
            DateTime dateTime = SingletonBase<GameManager>.Instance.GetServerOrDeviceTime();
            // Example: declined 4.9 days ago means no prompt; 5.1 days ago means the prompt shows.
            if ((dateTime - SingletonBase<GameManager>.Instance.PlayerData.pushNotificationTurnedDown).TotalDays <= 5.0)
            {
                return;
            }
        }

        NotificationDialog dialog = SingletonBase<DialogManager>.Instance.GetDialog<NotificationDialog>();

        // Accepting marks the player as asked and schedules reminders. Declining only records the
        // time, so the player stays unasked and the prompt can return after the wait.
        dialog.Show(SingletonBase<LocalizationManager>.Instance.GetString("notification_ask_energy"),
                    delegate
                    {
                        SingletonBase<GameManager>.Instance.PlayerData.pushNotificationPermissionAsked = true;
                        SingletonBase<GameManager>.Instance.SaveGame();
                        NotificationHandler.SetAllNotifications();
                    },
                    delegate
                    {
                        SingletonBase<GameManager>.Instance.PlayerData.pushNotificationTurnedDown = SingletonBase<GameManager>.Instance.GetServerOrDeviceTime();
                        SingletonBase<GameManager>.Instance.SaveGame();
                    });
    }

    /// <summary>
    /// Order matters. Register creates every key before Clear reads them through the indexer, and
    /// Clear cancels the old ids before Apply assigns new ones.
    /// </summary>
    public static void SetAllNotifications()
    {
        if (CanShowNotifications())
        {
            RegisterForNotifications();

            ClearAllOldNotifications();

            ApplyAllNotifications();

            SingletonBase<GameManager>.Instance.SaveGame();
        }
    }

    public static void UpdateSpecificNotification(SportsNotifications notif)
    {

    }

    /// <summary>
    /// Adds -1 only for keys that are missing, so existing ids are kept.
    /// </summary>
    private static void RegisterForNotifications()
    {
        string[] array = Enum.GetNames(typeof(SportsNotifications));
        foreach (string key in array)
        {
            if (!SingletonBase<GameManager>.Instance.PlayerData.notificationIDs.ContainsKey(key))
            {
                SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[key] = -1;
            }
        }
    }

    private static void ClearAllOldNotifications()
    {
        // The loop also covers max_id, so the id counter returns to -1 here and numbering restarts
        // on every SetAllNotifications.
        string[] array = Enum.GetNames(typeof(SportsNotifications));
        foreach (string key in array)
        {
            // Only ids above 0 are treated as scheduled. -1 marks none.
            if (SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[key] >= 0)
            {
                LocalNotification.CancelNotification(SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[key]);
                SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[key] = -1;
            }
        }
    }

    private static void ApplyAllNotifications()
    {
        // Runs in declaration order, and each scheduled reminder takes the next id from max_id.
        int[] array = (int[])Enum.GetValues(typeof(SportsNotifications));
        foreach (int notif in array)
        {
            SetSpecificNotification((SportsNotifications)notif);
        }
    }


    private static void SetSpecificNotification(SportsNotifications notif)
    {
        switch (notif)
        {
            case SportsNotifications.energy:
                {
                    SetEnergyNotification();
                    break;
                }
            case SportsNotifications.one_day_notice:
                {
                    SetOneDayNotification();
                    break;
                }
            case SportsNotifications.week_notice:
                {
                    SetWeekNotification();
                    break;
                }
            case SportsNotifications.thirty_day_notice:
                {
                    SetMonthNotification();
                    break;
                }
            case SportsNotifications.debug:
                {
                    // The one-minute test reminder is scheduled only in debug builds.
                    if (Debug.isDebugBuild)
                    {
                        SetDebugNotification();
                    }
                    break;
                }
        }
    }

    private static bool CanShowNotifications()
    {
        if (PlayerPrefs.GetInt("UseNotifications") == -1)
        {
            return false;
        }
        if (!SingletonBase<GameManager>.Instance.PlayerData.pushNotificationPermissionAsked)
        {
            return false;
        }
        return true;
    }

    private static void SetDebugNotification()
    {
        int minuteFromNow = 1;
        SetNotification(minuteFromNow, SportsNotifications.debug, "Notifications are working!");
    }

    private static void SetEnergyNotification()
    {
        var timeout = SingletonBase<ResourceManager>.Instance.MinutesUntilEnergyIsFull;

        // When fewer than 29 minutes remain, including 0 when energy is full, the reminder moves
        // to 120 minutes. Example: 10 becomes 120, while 45 stays 45.
        if (timeout < 29)
        {
            timeout = 120;
        }

        SetNotification(timeout, SportsNotifications.energy, SingletonBase<LocalizationManager>.Instance.GetString("notification_supersoccer_1"));
    }

    // Notify in one day
    private static void SetOneDayNotification()
    {
        int notificationDelayInMinutes = 24 * 60;
    }

    // Notify in two days
    private static void SetTwoDayNotification()
    {
        int notificationDelayInMinutes = 2 * 24 * 60;
    }

    // Notify in a week
    private static void SetWeekNotification()
    {
        int notificationDelayInMinutes = 7 * 24 * 60;
        SetNotification(notificationDelayInMinutes, SportsNotifications.week_notice, SingletonBase<LocalizationManager>.Instance.GetString("notification_supersoccer_3"));
    }

    // Notify in a month
    private static void SetMonthNotification()
    {
        int notificationDelayInMinutes = 30 * 24 * 60;
        SetNotification(notificationDelayInMinutes, SportsNotifications.thirty_day_notice, SingletonBase<LocalizationManager>.Instance.GetString("notification_supersoccer_4"));
    }

    /// <summary>
    /// Increments the max_id counter and stores it as this reminder's id, so each call gets a fresh
    /// id. Example delay: a week is 10080 min, which is 604,800,000 ms.
    /// </summary>
    private static void SetNotification(int timeInMinutesToNotification, SportsNotifications notification, string textToShow)
    {
        DateTime dateTime = SingletonBase<GameManager>.Instance.GetServerOrDeviceTime();

        // Get unused Id
        SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[SportsNotifications.max_id.ToString()] = SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[SportsNotifications.max_id.ToString()] + 1;
        SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[notification.ToString()] = SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[SportsNotifications.max_id.ToString()];

        LocalNotification.SendNotification(
            SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[notification.ToString()],
            SECONDSTOMINUTE * timeInMinutesToNotification * MSTOSECONDS,
            "DriveAhead! Sports",
            textToShow,
            new Color32(0, 0, 0, 0),
            true,
            true,
            true,
            string.Empty,
            null,
            "default",
            new LocalNotification.Action[0]);

        Debug.Log("Adding Notification for " + notification.ToString() + " to " + timeInMinutesToNotification + " Minutes for ID: " + SingletonBase<GameManager>.Instance.PlayerData.notificationIDs[notification.ToString()]);
    }
}
