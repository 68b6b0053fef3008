using System;
using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// The tutorial notifications shown (each by its key, e.g. "clawbee_reward"); adding or
    /// removing one raises NotificationsChanged.
    /// </summary>
    public class TutorialNotificationManager
    {
        public readonly HashSet<string> Notifications = new HashSet<string>();

        public event Action NotificationsChanged;

        public bool HasNotification(string key) => Notifications.Contains(key);

        public void AddNotification(string key)
        {
            if (Notifications.Add(key))
                NotificationsChanged?.Invoke();
        }

        /// <summary>
        /// Takes the notification away; nothing happens when it isn't shown.
        /// </summary>
        public void RemoveNotification(string key)
        {
            if (Notifications.Remove(key))
                NotificationsChanged?.Invoke();
        }
    }
}
