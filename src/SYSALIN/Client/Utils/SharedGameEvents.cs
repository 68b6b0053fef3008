namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Raises the game events that any client code may raise.
    /// </summary>
    public static class SharedGameEvents
    {
        /// <summary>
        /// Shows the notification as a popup through GameEvents' OnNotificationCreated.
        /// </summary>
        public static void ShowNotificationPopup(Notification notification)
        {
            if (notification != null && GameEvents.TryGetValue<GameEvents.OnNotificationCreated>(out var onNotification))
            {
                onNotification.Invoke(notification);
            }
        }
    }
}
