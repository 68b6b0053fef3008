using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The timer's length as the missions shape it: the stat mods applied to it, the share of
    /// the time cut away, and the time left.
    /// </summary>
    public partial class TimerObject
    {
        /// <summary>
        /// The stat mods applied to the timer, in the order they came.
        /// </summary>
        public readonly List<StatMod> StatMods = new List<StatMod>();

        /// <summary>
        /// Raised when mods are added or the share of time cut away changes.
        /// </summary>
        public event Action OnModifiersChanged;

        [NonSerialized] public float _addTimeMultipliers;

        /// <summary>
        /// The share of the timer's length cut away, the cuts added together: 0.75 leaves a quarter
        /// of the time; 1 or more leaves none.
        /// </summary>
        public float AddTimeMultipliers
        {
            get => _addTimeMultipliers;
            set
            {
                _addTimeMultipliers = value;
                ApplyDuration(baseDuration);
                OnModifiersChanged?.Invoke();
            }
        }

        public Transform MarkerTransform => transform;

        /// <summary>
        /// The timer's length in seconds: its base duration stat over its speed (a speed at or
        /// below 0 counts as 1), as NormalizedProgress reads it.
        /// </summary>
        public float GetDuration()
        {
            float speed = timerSpeed == null || timerSpeed.Value <= 0 ? 1f : timerSpeed.Value;
            float stored = StatCollection != null ? StatCollection.TryGetStatValue<float>("BaseDuration") ?? 10f : baseDuration * speed;
            return stored / speed;
        }

        /// <summary>
        /// The seconds left before the timer completes; 0 once it has.
        /// </summary>
        public float TimeRemainingS => Mathf.Max(0f, GetDuration() - SecondsPassed);

        /// <summary>
        /// Applies the mods to the timer's stats and keeps them.
        /// </summary>
        public void AddModifiers(IEnumerable<StatMod> mods)
        {
            if (mods == null)
                return;
            foreach (var mod in mods)
            {
                if (mod == null || StatMods.Contains(mod))
                    continue;
                StatMods.Add(mod);
                mod.Apply(StatCollection);
            }
            OnModifiersChanged?.Invoke();
        }

        /// <summary>
        /// Sets the timer's base length (less the share cut away); with restart the timer starts
        /// again from zero.
        /// </summary>
        public void UpdateDuration(float duration, bool restart)
        {
            baseDuration = duration;
            ApplyDuration(duration);
            if (restart)
                StartTimer();
        }

        public void ApplyDuration(float duration)
        {
            if (StatCollection == null)
                return;
            float speed = timerSpeed == null ? 1f : timerSpeed.Value;
            StatCollection.TrySetStat("BaseDuration", duration * Mathf.Max(0f, 1f - _addTimeMultipliers) * speed);
        }
    }
}
