using System;
using Presentation.PlayerDamageEffects.PostEffects;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// The temperature screen effect: a cold and a hot sequence, each of one body type
    /// (FreezingRigidBody1..5, HeatingRigidBody1..5), and the local post-process volumes of the
    /// five body types, which the TemperatureObserver drives with the freezing or heating progress.
    /// </summary>
    [Serializable]
    public class PlayerTemperaturePostEffects : PlayerPostEffectSequence
    {
        [SerializeReference]
        public PlayerPostEffectSequence _coldEffectProfile = new PlayerPostEffectSequence();

        [SerializeReference]
        public PlayerPostEffectSequence _hotEffectProfile = new PlayerPostEffectSequence();

        public LocalPostProcessIntensity temperatureRigidbody1LP;
        public LocalPostProcessIntensity temperatureRigidbody2LP;
        public LocalPostProcessIntensity temperatureRigidbody3LP;
        public LocalPostProcessIntensity temperatureRigidbody4LP;
        public LocalPostProcessIntensity temperatureRigidbody5LP;

        /// <summary>
        /// Binds this sequence to its material, and the cold and hot sequences each to the
        /// material of their own effect type.
        /// </summary>
        public override void Init(Material targetMaterial)
        {
            base.Init(targetMaterial);
            InitProfile(_coldEffectProfile);
            InitProfile(_hotEffectProfile);
        }

        private static void InitProfile(PlayerPostEffectSequence profile)
        {
            if (profile == null)
            {
                return;
            }
            var materials = PlayerDamagePostEffects.AllMaterials;
            int index = (int)profile.BaseEffectType;
            profile.Init(index >= 0 && index < materials.Length ? materials[index] : null);
        }
    }
}
