using System;
using System.Collections.Generic;

namespace Code.UI
{
    /// <summary>
    /// Hands notifications to whatever shows them; the ones raised before a display listens are
    /// kept until it takes them.
    /// </summary>
    public static class NotificationProvider
    {
        private static readonly Queue<Notification> pending = new Queue<Notification>();

        public static event Action<Notification> OnNotification;

        /// <summary>
        /// A notification without a message is dropped.
        /// </summary>
        public static void NewNotification(Notification notification)
        {
            if (notification == null || string.IsNullOrEmpty(notification.message))
                return;

            if (OnNotification != null)
                OnNotification(notification);
            else
                pending.Enqueue(notification);
        }

        /// <summary>
        /// The notifications raised while nothing listened, oldest first; they are handed out once.
        /// </summary>
        public static List<Notification> TakePending()
        {
            var taken = new List<Notification>(pending);
            pending.Clear();
            return taken;
        }
    }
}
