using System;
using UnityEngine;

namespace BufferedEvents
{
    /// <summary>
    /// Reads events from its linked buffer. Its content type should match that buffer's.
    /// </summary>
    public abstract class EventsProcessor : MonoBehaviour
    {
        [SerializeField]
        public EventBuffer LinkedBuffer;

        /// <summary>
        /// How many events from the front of the linked buffer the last Process call handled.
        /// </summary>
        public int LastProcessedCount;

        public abstract Type GetContentType();
        public abstract void Process();
    }
}
