/*
 * Holds the per-effect profile lists behind the damage post effects, along with their timing
 * rules. Each controller keeps the records attached to it in order. Every frame, ProfileTimeCheck
 * counts down timed records and fades untimed ones, and then ProfileUpdate lets the oldest active
 * record drive the volume override. Bloom and blur are defined here, each mapping a record's
 * remaining multiplier onto a fixed range.
 */
using Gameplay.Damage;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.GlobalIllumination;
using UnityEngine.Rendering.HighDefinition;
using static UnityEngine.Rendering.DebugUI;
using ColorAdjustments = UnityEngine.Rendering.HighDefinition.ColorAdjustments;
using Random = UnityEngine.Random;

namespace Presentation.PlayerDamageEffects
{
    public abstract partial class ActivePostEffectProfile
    {
        /// <summary>
        /// Flag that if this profile is active or inactive <para />
        /// This can be used to toggle the effect off for certain actions 
        /// </summary>
        public bool IsActive = true;

        /// <summary>
        /// Starts at 1 and is lowered directly by ProfileTimeCheck, so the range check in
        /// IntensityMultiplier does not apply to that fade.
        /// </summary>
        public float intensityMultiplyer = 1;
        public float IntensityMultiplier { set { if (value < 0 || value > 1) throw new ArgumentOutOfRangeException("IntensityMultiplier must be between 0 and 1"); else intensityMultiplyer = value; } }
        public bool IsTimed;
        public float TimeRemaining;
        public abstract float ActiveIntensity { get; }
    }

    public class ActivePostEffectProfile<T> : ActivePostEffectProfile where T : PostEffectProfileProperty
    {
        public readonly T Profile;
        /// <summary>
        /// Example: a profile intensity of 0.8 with the multiplier halfway through its fade, at
        /// 0.5, gives 0.4.
        /// </summary>
        public override float ActiveIntensity => Profile.Intensity * intensityMultiplyer;

        public ActivePostEffectProfile(T profile) { Profile = profile; }
    }

    public abstract class PostEffectController<T> where T : PostEffectProfileProperty
    {
        public List<ActivePostEffectProfile<T>> _activeProfiles = new List<ActivePostEffectProfile<T>>();

        /// <summary>
        /// The oldest profile that is still switched on, or null when none is.
        /// </summary>
        public ActivePostEffectProfile<T> FirstActiveProfile => _activeProfiles.Find(p => p.IsActive);

        public void AttachProfile(ActivePostEffectProfile<T> activePostEffectProfile)
        {
            // add to shared list
            _activeProfiles.Add(activePostEffectProfile);
        }

        public void ProfileTimeCheck()
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited. Records with
            // IsActive false are skipped: they neither count down nor fade, and they stay in the
            // list.
            for (int i = _activeProfiles.Count - 1; i >= 0; --i)
            {
                var profile = _activeProfiles[i];

                if (!profile.IsActive) continue;

                // A timed record holds its multiplier while TimeRemaining runs down, then fades at
                // 1 per second. Example: TimeRemaining 2 with multiplier 1 holds for about 2 s,
                // then reaches 0 about 1 s later and is removed.
                if (profile.IsTimed)
                {
                    profile.TimeRemaining -= Time.deltaTime;

                    if (profile.TimeRemaining <= 0)
                    {
                        profile.IsTimed = false;
                    }
                }
                else
                {
                    profile.intensityMultiplyer -= Time.deltaTime;
                }

                //Remove the object when intensity is 0 after transistions are applied
                if (profile.intensityMultiplyer <= 0)
                {
                    _activeProfiles.RemoveAt(i);
                }
            }
        }

        public void Update()
        {
            //handle time
            ProfileTimeCheck();

            // Runs after the timing pass, so records removed this frame no longer drive the
            // override.
            ProfileUpdate();
        }

        public abstract void ProfileUpdate();
    }

    [Serializable]
    public class PostEffectProfileBloom : PostEffectProfileProperty
    {

    }

    public class PostEffectControllerBloom : PostEffectController<PostEffectProfileBloom>
    {
        public Bloom _bloom;

        //Bloom effects ranges
        public static readonly float[] BLOOM_INTENSITY_VALUES = { 0.3f, .01f };
        public static readonly float[] BLOOM_SCATTER_VALUES = { 0.6f, 1f };

        public override void ProfileUpdate()
        {
            // Only the first active profile drives bloom. When no active profile is left, the last
            // values written stay in place.
            var activeProfile = FirstActiveProfile;
            if (activeProfile == null) return;

            // Mathf.Lerp clamps t to 0..1. Example: multiplier 0.5 gives intensity 0.155 and
            // scatter 0.8, while a fresh record at 1 gives 0.01 and 1.
            var currentIntensityValue = Mathf.Lerp(BLOOM_INTENSITY_VALUES[0], BLOOM_INTENSITY_VALUES[1], activeProfile.intensityMultiplyer);
            var currentScatterRadius = Mathf.Lerp(BLOOM_SCATTER_VALUES[0], BLOOM_SCATTER_VALUES[1], activeProfile.intensityMultiplyer);
            _bloom.intensity.value = currentIntensityValue;
            _bloom.scatter.value = currentScatterRadius;
        }
    }

    [Serializable]
    public class PostEffectProfileBlur : PostEffectProfileProperty
    {
    }

    public class PostEffectControllerBlur : PostEffectController<PostEffectProfileBlur>
    {
        public float BLUR_RADIUS = 16f; // Gaussian blur radius
        public DepthOfField _blur;
        public const float INACTIVE_BLUR_VALUE = 0;

        public override void ProfileUpdate()
        {
            var activeProfile = FirstActiveProfile;
            if (activeProfile != null)
            {
                // The radius grows with the multiplier: 0.25 gives 4, and a fresh record at 1
                // gives the full 16.
                var currentRadius = Mathf.Lerp(0, BLUR_RADIUS, activeProfile.intensityMultiplyer);
                _blur.gaussianStart.value = currentRadius;
            }
            else
            {
                // With no active profiles, gaussianStart is reset to 0 on every frame.
                _blur.gaussianStart.value = INACTIVE_BLUR_VALUE;
            }
        }
    }
}
