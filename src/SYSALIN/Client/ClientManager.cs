using System;
using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Client
{
    /// <summary>
    /// The client's current interaction mode and the event raised when it changes.
    /// </summary>
    public static class ClientManager
    {
        /// <summary>
        /// The client's events.
        /// </summary>
        public class ClientEvents
        {
            public event Action<InteractionMode> InteractionModeChanged;

            public void RaiseInteractionModeChanged(InteractionMode mode)
            {
                InteractionModeChanged?.Invoke(mode);
            }

            /// <summary>
            /// Subscribes the handler to InteractionModeChanged and returns the step that
            /// unsubscribes it again.
            /// </summary>
            public Action Subscribe(Action<InteractionMode> handler)
            {
                InteractionModeChanged += handler;
                return () => InteractionModeChanged -= handler;
            }
        }

        public static readonly ClientEvents SClientEvent = new ClientEvents();

        public static InteractionMode InteractionMode { get; private set; }

        public static void SetInteractionMode(InteractionMode mode)
        {
            if (InteractionMode == mode)
            {
                return;
            }

            InteractionMode = mode;
            SClientEvent.RaiseInteractionModeChanged(mode);
        }
    }
}
