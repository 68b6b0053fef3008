using UnityEngine.Events;

namespace Gameplay.Utilities
{
    /// <summary>
    /// Adds listeners to events at run time that stay until the event is cleared.
    /// </summary>
    public static class UnityEventHelper
    {
        public static void AddRuntimePersistentListener(UnityEvent unityEvent, UnityAction action)
        {
            if (unityEvent == null || action == null)
                return;

            unityEvent.RemoveListener(action);
            unityEvent.AddListener(action);
        }
    }
}
