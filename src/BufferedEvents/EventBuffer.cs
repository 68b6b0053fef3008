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
        public List<EventBufferData> Buffer = new List<EventBufferData>();

        public abstract Type GetContentType();
        public abstract void AddEvent(EventBufferData eventData);
        /// <summary>
        /// Call this after processing so the same events are not handled twice.
        /// </summary>
        public abstract void ClearBuffer();

        /// <summary>
        /// Hands the buffered events to every processor of this content type, then drops the
        /// events they handled; a processor that handles only some leaves the rest for next time.
        /// </summary>
        public void Process(List<EventsProcessor> processors)
        {
            if (Buffer.Count == 0)
            {
                return;
            }

            int handled = 0;
            foreach (var processor in processors)
            {
                if (processor.LinkedBuffer == null)
                {
                    processor.LinkedBuffer = this;
                }

                processor.LastProcessedCount = Buffer.Count;
                processor.Process();
                handled = Math.Max(handled, processor.LastProcessedCount);
            }

            if (handled >= Buffer.Count)
            {
                ClearBuffer();
            }
            else
            {
                Buffer.RemoveRange(0, handled);
            }
        }
    }
}
