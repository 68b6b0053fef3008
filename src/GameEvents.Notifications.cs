using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;

/// <summary>
/// GameEvents' shared event objects, found by their type.
/// </summary>
public static partial class GameEvents
{
    private static readonly Dictionary<Type, object> s_events = new Dictionary<Type, object>
    {
        { typeof(OnNotificationCreated), new OnNotificationCreated() },
    };

    /// <summary>
    /// Raised when a popup notification is created; the notification area shows it.
    /// </summary>
    public class OnNotificationCreated
    {
        public event Action<Notification> Created;

        public void Invoke(Notification notification)
        {
            Code.UI.NotificationProvider.NewNotification(new Code.UI.Notification { message = notification.Header + "\n" + notification.Body, maxDuration = 10f });
            Created?.Invoke(notification);
        }
    }

    /// <summary>
    /// The shared event object of type T, if one is registered.
    /// </summary>
    public static bool TryGetValue<T>(out T value) where T : class
    {
        value = s_events.TryGetValue(typeof(T), out object found) ? found as T : null;
        return value != null;
    }
}
