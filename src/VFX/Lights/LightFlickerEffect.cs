using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Lights
{
    /// <summary>
    /// One flicker preset: a curve played over duration, optionally overriding light color and
    /// material emission.
    /// </summary>
    [Serializable]
    public class LightFlickerEffect
    {
        [SerializeField]
        public float duration;

        /// <summary>
        /// Random variation added to duration so lights fed the same preset do not flicker in
        /// lockstep.
        /// </summary>
        [SerializeField]
        public float jitter;

        [SerializeField]
        public AnimationCurve flickerCurve;

        [SerializeField]
        public bool shouldOverrideLightColor;

        [ColorUsage(false, true)]
        [SerializeField]
        public Color overrideLightColor;

        [SerializeField]
        public bool shouldOverrideMaterialEmission;

        [ColorUsage(false, true)]
        [SerializeField]
        public Color overrideMaterialEmissionColor;

        /// <summary>
        /// Seconds the transition timer starts at when this preset is applied.
        /// </summary>
        [SerializeField]
        public float timerOffset;

        /// <summary>
        /// No reaction: a setting answers None for an event it does not handle.
        /// </summary>
        public static readonly LightFlickerEffect None = new LightFlickerEffect { flickerCurve = AnimationCurve.Constant(0f, 1f, 1f) };

        /// <summary>
        /// Steady light at full brightness.
        /// </summary>
        public static readonly LightFlickerEffect Stable = new LightFlickerEffect { flickerCurve = AnimationCurve.Constant(0f, 1f, 1f) };

        /// <summary>
        /// Fades from full brightness down to dark.
        /// </summary>
        public static readonly LightFlickerEffect Weaken = new LightFlickerEffect { duration = 1f, flickerCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f) };

        /// <summary>
        /// Rises from dark up to full brightness.
        /// </summary>
        public static readonly LightFlickerEffect Strengthen = new LightFlickerEffect { duration = 1f, flickerCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f) };

        /// <summary>
        /// The brightness multiplier at the given seconds into the effect; 1 without a curve.
        /// </summary>
        public float Evaluate(float time)
        {
            if (flickerCurve == null)
            {
                return 1f;
            }

            float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
            return flickerCurve.Evaluate(t);
        }
    }
}
