using OpsiveEvents = Opsive.Shared.Events.EventHandler;

/// <summary>
/// Raises the menus' named events (see SYSALIN.UI.EventConstants) on the global event bus, where
/// AutoUnsubscribeCollection.Register and SubscribeToEvent listeners hear them.
/// </summary>
public class MenuManager
{
    private static MenuManager _instance;

    public static MenuManager Instance => _instance ??= new MenuManager();

    public void PublishEvent(string eventName)
    {
        OpsiveEvents.ExecuteEvent(eventName);
    }

    public void PublishEvent<T>(string eventName, T value)
    {
        OpsiveEvents.ExecuteEvent(eventName, value);
    }
}
