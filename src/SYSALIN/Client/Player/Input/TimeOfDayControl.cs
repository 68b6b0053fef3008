using System;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// The scene's time of day in hours; the debug command moves it on by one step.
    /// </summary>
    public class TimeOfDayControl : MonoBehaviour
    {
        public static TimeOfDayControl Instance;

        [SerializeField] public float timeOfDay = 12f;
        [SerializeField] public float step = 3f;

        /// <summary>
        /// Raised with the new time of day after it changed.
        /// </summary>
        public event Action<float> OnTimeOfDayChanged;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Moves the time of day on by one step, wrapping at 24 hours.
        /// </summary>
        public void UpdateTimeOfDay()
        {
            timeOfDay = Mathf.Repeat(timeOfDay + step, 24f);
            OnTimeOfDayChanged?.Invoke(timeOfDay);
        }
    }
}
