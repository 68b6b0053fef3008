using System;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// A screen-effect sequence of a PlayerPostEffectsType: once bound to its material it writes
    /// the intensity it is given (0 to 1, scaled by the profile's Intensity) to that material.
    /// </summary>
    [Serializable]
    public class PlayerPostEffectSequence : PostEffectProfileProperty
    {
        /// <summary>
        /// Kind of effect; picks the material from PlayerDamagePostEffects.AllMaterials.
        /// </summary>
        public PlayerPostEffectsType.PlayerEffectType BaseEffectType;

        /// <summary>
        /// Float property of the material that receives the intensity.
        /// </summary>
        public string IntensityProperty = "_Intensity";

        /// <summary>
        /// Last intensity given to UpdateIntensity, clamped to 0..1.
        /// </summary>
        public float CurrentIntensity { get; private set; }

        public Material TargetMaterial { get; private set; }

        /// <summary>
        /// Binds the sequence to its material and starts it switched off.
        /// </summary>
        public virtual void Init(Material targetMaterial)
        {
            TargetMaterial = targetMaterial;
            UpdateIntensity(0f);
        }

        public virtual void UpdateIntensity(float intensity)
        {
            CurrentIntensity = Mathf.Clamp01(intensity);
            if (TargetMaterial != null)
            {
                TargetMaterial.SetFloat(IntensityProperty, CurrentIntensity * Intensity);
            }
        }
    }
}
