using Opsive.Shared.Events;

/// <summary>
/// The game's way into the Opsive character controller's services: its event system.
/// </summary>
public static class OpsiveService
{
    public static readonly OpsiveEvents Events = new OpsiveEvents();

    /// <summary>
    /// Sends named events through the Opsive event handler to the listeners of one object.
    /// </summary>
    public class OpsiveEvents
    {
        public void Execute<T>(string eventName, object target, T arg)
        {
            EventHandler.ExecuteEvent(target, eventName, arg);
        }
    }
}
