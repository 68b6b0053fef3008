using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// The local player's progression triggers: each event by name, with the id of the object it
    /// concerns, reaches the listeners.
    /// </summary>
    public class PlayerTriggerBundle
    {
        public event Action<string, int> OnTriggered;

        public void TriggerEvent(string eventName, int objectId)
        {
            OnTriggered?.Invoke(eventName, objectId);
        }
    }
}
