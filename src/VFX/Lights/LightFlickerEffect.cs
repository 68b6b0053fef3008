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
    }
}
