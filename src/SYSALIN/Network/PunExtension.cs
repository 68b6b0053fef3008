using System;
using UnityEngine;
using EventType = SYSALIN.Ship.Hull.EventType;

namespace SYSALIN.Network
{
    /// <summary>
    /// Listening to the events of the objects under a networked source.
    /// </summary>
    public static class PunExtension
    {
        /// <summary>
        /// Calls the handler whenever one of the source's TArg objects raises the event; the
        /// listeners drop the subscriptions when they are unsubscribed.
        /// </summary>
        public static void Listen<TSource, TArg>(AutoUnsubscribeCollection listeners, TSource source, EventType eventType, Action handler)
            where TSource : Component
            where TArg : Component
        {
            if (source == null || handler == null)
            {
                return;
            }

            foreach (TArg target in source.GetComponentsInChildren<TArg>(true))
            {
                switch (eventType)
                {
                    case EventType.CloneExitEvent when target is CloneTube tube:
                        tube.OnTubeExited += handler;
                        listeners?.Add(() => tube.OnTubeExited -= handler);
                        break;
                }
            }
        }
    }
}
