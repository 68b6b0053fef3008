/*
 * Fires a UnityEvent at random intervals between minTime and maxTime, with an extra start delay
 * before the first one, optionally for a limited number of loops. Awake and OnEnable both reset
 * the schedule, the toggle flag and the loop count, so each enable starts a fresh run.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace VFX
{
    public class SparkEventIntervalController : MonoBehaviour
    {
        [Serializable]
        public class IntervalEvent
        {
            public UnityEvent OnIntervalEvent;
        }

        [SerializeField] public bool startSelfDisabled = false;
        [SerializeField] public float startDelay = 2.0f;
        [SerializeField] public float minTime = 6.0f;
        [SerializeField] public float maxTime = 8.0f;

        [SerializeField] [Tooltip("Leave at -1 for infinite loops")]
        public int maxLoops = -1;

        [SerializeField] public IntervalEvent[] events;
        public float _timeStamp;
        public bool _isToggledOn;
        public int _currentLoopCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _timeStamp = Time.time + startDelay + UnityEngine.Random.Range(minTime, maxTime);
            _isToggledOn = startSelfDisabled;
            _currentLoopCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            _timeStamp = Time.time + startDelay + UnityEngine.Random.Range(minTime, maxTime);
            _isToggledOn = startSelfDisabled;
            _currentLoopCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Any negative value removes the limit; with 3, Update stops once three events have
            // fired.
            if (maxLoops >= 0 && _currentLoopCount >= maxLoops)
                return;

            if (_timeStamp > Time.time)
                return;

            // Rescheduling happens before the event search, so a tick that finds no assigned event
            // still uses up an interval but adds no loop.
            _timeStamp = Time.time + UnityEngine.Random.Range(minTime, maxTime);
            _isToggledOn = !_isToggledOn;

            // at most 1 event will be triggered per loop
            foreach (var x in events)
            {
                // Only the first entry with an event assigned is invoked, so later entries never
                // fire while an earlier one is set.
                if (x.OnIntervalEvent != null)
                {
                    x.OnIntervalEvent.Invoke();
                    _currentLoopCount++;
                    return;
                }
            }
        }
    }
}
