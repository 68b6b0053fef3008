/*
 * Each frame reports a back-and-forth normalized value from BackAndForthMs(TimeBackAndForthMs)
 * through OnSyncedNormalizedValueChanged. The UsesFixedUpdate toggle picks FixedUpdate or Update,
 * and the other method returns without work, so the value is raised once per chosen tick.
 */
using System;
using Code.Utilities.Attributes;
using UnityEngine;
using UnityEngine.Events;

namespace Utilities
{
    public partial class NetworkSyncedNormalizedValueProvider : MonoBehaviour
    {
        public float TimeBackAndForthMs;
        [BoolToggleButtons("Uses FixedUpdate", "Uses Update")] public bool UsesFixedUpdate;

        /// <summary>
        /// NonSerialized keeps these fields out of saved scene data.
        /// </summary>
        [NonSerialized] public float InitialNormalizedProgress;
        [NonSerialized] public float NetworkSyncedNormalizedValue;
        public UnityEvent<float> OnSyncedNormalizedValueChanged;
        
        public void FixedUpdate()
        {
            if (UsesFixedUpdate) UpdateValue();
        }

        public void Update()
        {
            if (!UsesFixedUpdate) UpdateValue();
        }

        // update value
        public void UpdateValue()
        {
            var normalizedValueOnReversedTimeline = BackAndForthMs(TimeBackAndForthMs);
            OnSyncedNormalizedValueChanged.Invoke(normalizedValueOnReversedTimeline);
        }
    }
}
