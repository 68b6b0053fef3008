using System;
using System.Collections.Generic;

/// <summary>
/// A notification for the UI: its title and message keys. Pushed notifications wait in a queue
/// for the notification view, which hears of each through NotificationPushed.
/// </summary>
public class UINotificationData
{
    public string Title;
    public string Message;

    public static readonly Queue<UINotificationData> Pending = new Queue<UINotificationData>();

    public static event Action<UINotificationData> NotificationPushed;

    public static UINotificationData GetEmergencyLeave()
    {
        return new UINotificationData
        {
            Title = "#notification_emergency_leave_title",
            Message = "#notification_emergency_leave"
        };
    }

    public static void PushNotification(UINotificationData data)
    {
        Pending.Enqueue(data);
        NotificationPushed?.Invoke(data);
    }
}
