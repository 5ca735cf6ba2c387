// Stands in for the Android local-notification plugin: keeps the pending notifications, cancels by id.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    /// <summary>A scheduled notification, as the device holds it.</summary>
    public class Pending
    {
        public int Id;
        public long DelayMs;
        public string Title;
        public string Message;
    }

    /// <summary>A notification button (none are used).</summary>
    public class Action
    {
    }

    /// <summary>Host side: what the device would show.</summary>
    public static readonly List<Pending> PendingNotifications = new List<Pending>();

    static LocalNotification()
    {
        UnityHost.Resetting += () => PendingNotifications.Clear();
    }

    public static int SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params Action[] actions)
    {
        PendingNotifications.Add(new Pending { Id = id, DelayMs = delayMs, Title = title, Message = message });
        return id;
    }

    public static void CancelNotification(int id)
    {
        PendingNotifications.RemoveAll(n => n.Id == id);
    }
}
