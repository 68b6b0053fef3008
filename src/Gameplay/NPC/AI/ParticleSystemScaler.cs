using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Scales the particle systems on its object by sizeMultiplier, and those listed in
    /// AdditionalParameters by their own size-over-lifetime and playback-speed multipliers. The
    /// values the systems had at the first pass are kept, so passes do not compound.
    /// </summary>
    public class ParticleSystemScaler : MonoBehaviour
    {
        /// <summary>
        /// One further particle system and the multipliers applied to it.
        /// </summary>
        [Serializable]
        public class ScaleParameters
        {
            public ParticleSystem particleSystem;
            public bool have_sizeOverLifetime;
            public float sizeOverLifetime_multiplier = 1f;
            public bool have_playbackSpeed;
            public float playbackSpeed_multiplier = 1f;

            [NonSerialized] public bool _baseKept;
            [NonSerialized] public float _baseSizeOverLifetime;
            [NonSerialized] public float _basePlaybackSpeed;
        }

        [SerializeField] public float sizeMultiplier = 1f;
        [SerializeField] public List<ScaleParameters> AdditionalParameters = new List<ScaleParameters>();

        public readonly Dictionary<ParticleSystem, float> _baseStartSizes = new Dictionary<ParticleSystem, float>();

        /// <summary>
        /// Applies the current multipliers at once.
        /// </summary>
        public void FirstPass()
        {
            foreach (var system in GetComponents<ParticleSystem>())
            {
                if (!_baseStartSizes.TryGetValue(system, out var baseSize))
                {
                    baseSize = system.main.startSizeMultiplier;
                    _baseStartSizes[system] = baseSize;
                }
                var main = system.main;
                main.startSizeMultiplier = baseSize * sizeMultiplier;
            }

            foreach (var param in AdditionalParameters)
            {
                if (param == null || param.particleSystem == null) continue;
                if (!param._baseKept)
                {
                    param._baseSizeOverLifetime = param.particleSystem.sizeOverLifetime.sizeMultiplier;
                    param._basePlaybackSpeed = param.particleSystem.main.simulationSpeed;
                    param._baseKept = true;
                }
                if (param.have_sizeOverLifetime)
                {
                    var sizeOverLifetime = param.particleSystem.sizeOverLifetime;
                    sizeOverLifetime.sizeMultiplier = param._baseSizeOverLifetime * param.sizeOverLifetime_multiplier;
                }
                if (param.have_playbackSpeed)
                {
                    var main = param.particleSystem.main;
                    main.simulationSpeed = param._basePlaybackSpeed * param.playbackSpeed_multiplier;
                }
            }
        }
    }
}
