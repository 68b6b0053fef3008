/*
 * Keeps buffered event data in one buffer per concrete data type and hands it to matching
 * processors once per frame. EventBuffer and EventsProcessor subclasses report their data type D
 * through GetContentType, so a buffer and its processors can share one Type key.
 * EventBuffersManager keeps two maps keyed by that type. AddEvent routes each event by its runtime
 * type, and LateUpdate passes each buffer the processor list stored under the same key.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine;

namespace BufferedEvents
{
    /// <summary>
    /// Base of one buffered event's data (an impact, say); buffers keep events by this type.
    /// </summary>
    public abstract class EventBufferData
    {
    }

    public abstract class EventBuffer<B,D> : EventBuffer where B : EventBuffer where D : EventBufferData
    { 
        public EventBuffer()
        {
        }

        public override Type GetContentType()
        {
            return typeof(D);
        }
        public override void ClearBuffer()
        {
            Buffer.Clear();
        }
        public override void AddEvent(EventBufferData eventData)
        {
            Buffer.Add(eventData as D);
        }
    }

    public abstract class EventsProcessor<P,D> : EventsProcessor
        where P : EventsProcessor  where D : EventBufferData
    {
        public EventsProcessor()
        {
        }

        /// <summary>
        /// Handles one buffered event.
        /// </summary>
        public virtual void ProcessEvent(D eventData)
        {
        }

        /// <summary>
        /// Handles up to maxEvents events from the front of the linked buffer.
        /// </summary>
        public void ProcessEvents(int maxEvents)
        {
            var events = LinkedBuffer.Buffer;
            // Processing stops at the smaller of the cap and the buffer size. With maxEvents 10
            // and 4 buffered events, 4 are handled. The events are only read here and are not
            // removed from the buffer.
            LastProcessedCount = Math.Min(maxEvents, events.Count);
            for (int i = 0; i < LastProcessedCount; i++)
            {
                // Entries that are not a D, including null entries, are skipped but still count
                // toward LastProcessedCount.
                if (events[i] is D data)
                {
                    ProcessEvent(data);
                }
            }
        }

        public override Type GetContentType()
        {
            return typeof(D);
        }
    }

    [Serializable]
    public class EventBuffersManager : SerializedMonoBehaviour
    {
        public static EventBuffersManager _instance;
        [SerializeField]
        public Dictionary<Type,EventBuffer> _buffers;

        [SerializeField]
        public Dictionary<Type, List<EventsProcessor>> _processorLists;
        public static EventBuffersManager Instance
        {
            get
            {
                // Unity's overloaded equality also counts a destroyed manager as null, so a new
                // GameObject is created after the old one is destroyed.
                if (_instance == null)
                {
                    var g = new GameObject();
                    g.name = "Buffered Events Manager";
                    _instance = g.AddComponent<EventBuffersManager>();
                    // A manager created here starts with empty maps, so AddEvent ignores every
                    // event until buffers are registered.
                    _instance._buffers = new Dictionary<Type, EventBuffer>();
                    _instance._processorLists = new Dictionary<Type, List<EventsProcessor>>();
                }
                return _instance;
            }
            set => _instance = value;
        }

        /// <summary>
        /// LateUpdate runs after every Update, so events added during this frame's Update are
        /// processed in the same frame.
        /// </summary>
        public void LateUpdate()
        {
            foreach (var b in _buffers)
            {
                // A buffer with no processor list under its key is left untouched and keeps its
                // events.
                if (_processorLists.TryGetValue(b.Key, out var p))
                {
                    b.Value.Process(p);
                }
            }
        }

        public void AddEvent<D>(D eventData) where D : EventBufferData
        {
           
                // The lookup uses the event's runtime type, not D, so a subclass of a registered
                // data type matches only if it has its own entry. An event with no matching buffer
                // is dropped.
                if (_buffers.TryGetValue(eventData.GetType(), out var buffer))
                { 
                    buffer.AddEvent(eventData);
                }
            
        }
    }
}
