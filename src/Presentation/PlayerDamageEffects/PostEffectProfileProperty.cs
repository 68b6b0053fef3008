/*
 * Abstract base for one post-effect, with its duration, intensity and intensity falloff curve.
 */
using System;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    [Serializable]
    public abstract class PostEffectProfileProperty
    {
        public float Duration;
        public float Intensity;
        
        public AnimationCurve IntensityFallOff;
    }
}
