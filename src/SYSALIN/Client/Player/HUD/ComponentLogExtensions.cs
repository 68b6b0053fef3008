using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// Logging from a component: the message goes to the console with the component's object as
    /// its context.
    /// </summary>
    public static class ComponentLogExtensions
    {
        public static void LogMessage(this Component component, string message)
        {
            Debug.Log(message, component);
        }
    }
}
