using System;
using System.Collections.Generic;
using UnityEngine;

namespace BufferedEvents
{
    /// <summary>
    /// Base for event buffers. Each subclass says which event type it stores.
    /// </summary>
    public abstract class EventBuffer : MonoBehaviour
    {
        /// <summary>
        /// Public list shared with processors, which read it between adds and clears.
        /// </summary>
        public List<EventBufferData> Buffer;

        public abstract Type GetContentType();
        public abstract void AddEvent(EventBufferData eventData);
        /// <summary>
        /// Call this after processing so the same events are not handled twice.
        /// </summary>
        public abstract void ClearBuffer();
    }
}
