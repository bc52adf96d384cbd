// Stand-in for Pushwoosh (push notification plugin): keeps and prints the local notifications scheduled on the device.
using System.Collections.Generic;
using UnityEngine;

public class Pushwoosh
{
    private static Pushwoosh instance;

    /// <summary>The scheduled local notifications: message and delay in seconds, in order.</summary>
    public readonly List<KeyValuePair<string, int>> LocalNotifications = new List<KeyValuePair<string, int>>();

    public static Pushwoosh Instance
    {
        get { return instance ?? (instance = new Pushwoosh()); }
    }

    public void SetMultiNotificationMode()
    {
    }

    public void ScheduleLocalNotification(string message, int seconds)
    {
        LocalNotifications.Add(new KeyValuePair<string, int>(message, seconds));
        Debug.Log("[Pushwoosh] local notification in " + seconds + " s: " + message);
    }

    public void ClearLocalNotifications()
    {
        LocalNotifications.Clear();
    }
}
