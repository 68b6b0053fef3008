using System;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The markers' service in the UI directory: marker changes are gathered and passed on to
    /// the listeners together when flushed.
    /// </summary>
    public class ObjectMarkerService
    {
        public readonly PendingEvent onMarkersUpdated = new PendingEvent();

        /// <summary>
        /// An event raised once for any number of changes: Raise marks it pending, Flush calls
        /// the listeners if it is.
        /// </summary>
        public class PendingEvent
        {
            public event Action Listeners;

            public bool IsPending { get; private set; }

            public void Raise()
            {
                IsPending = true;
            }

            public void Flush()
            {
                if (!IsPending)
                    return;

                IsPending = false;
                Listeners?.Invoke();
            }
        }
    }
}
