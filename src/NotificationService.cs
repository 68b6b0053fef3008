using Code.UI;

/// <summary>
/// The notifications waiting to be shown (those NotificationProvider keeps while nothing shows them).
/// </summary>
public class NotificationService
{
    public static readonly NotificationService Instance = new NotificationService();

    /// <summary>
    /// Drops the notifications that have not been shown.
    /// </summary>
    public void ClearNotifications()
    {
        NotificationProvider.TakePending();
    }
}
