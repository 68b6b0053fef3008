using System;
using Opsive.Shared.Audio;
using Opsive.Shared.Game;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Character.Effectors;
using Opsive.UltimateCharacterController.Events;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using Opsive.UltimateCharacterController.SurfaceSystem;
using UnityEngine;

public class CustomCharacterFootEffects : Opsive.UltimateCharacterController.Character.CharacterFootEffects
{
    [Serializable]
    public class Impacts
    {
        public SurfaceImpact walk;
        public SurfaceImpact run;
        public SurfaceImpact evaWalk;
        public SurfaceImpact evaBoardingWalk;
    }
    [SerializeField] public Impacts impacts;

    public CustomCharacterLocomotion _locomotion;

    public Opsive.UltimateCharacterController.Character.AnimatorMonitor _animatorMonitor;

    public override void Awake()
    {
        base.Awake();
        _locomotion = GetComponent<CustomCharacterLocomotion>();
        _animatorMonitor = GetComponent<AnimatorMonitor>();
    }

    public float _lastFootstepTime = 0f;
    public void CustomTriggerFootStep(Transform foot, bool flipFootprint)
    {
       FootStep(foot, flipFootprint);
    }

    /// <summary>
    /// Triggers a footstep effect.
    /// </summary>
    /// <param name="foot">The transform of the foot.</param>
    /// <param name="flipFootprint">Should the footprint effect be flipped?</param>
    /// <returns>True if the effect was able to play.</returns>
    public override bool FootStep(Transform foot, bool flipFootprint)
    {
        if (_animatorMonitor.IsCrawling) { return false; }

        var groundScale = _locomotion.Scale;
        // The scale is restored straight away, so this pair leaves the scale unchanged.
        _locomotion.Scale = 2;
        _locomotion.Scale = groundScale;

        

        if (_locomotion.Grounded == true)
        {
            // Try to trigger the footstep back foot. This will attempt to trigger after a short delay to allow the animation time to get to the back foot before firing.
            var backFootTransform = (m_LeftFootTransform == foot ? m_RightFootTransform : m_LeftFootTransform);
            if (backFootTransform != null)
            {
                m_BackFootId = foot.GetInstanceID();
                // The other foot's impact fires 0.25 seconds later, to match the stride of the
                // animation.
                Invoke("BackFootImpact", 0.25f);
            }

            SurfaceImpact impactType = null;
            // A zero time means no step has played yet, so the first step always plays; after
            // that, steps are spaced by at least MovingImpactDelay.
            var playMovingImpact = _lastFootstepTime == 0 || (Time.time - _lastFootstepTime) >= MovingImpactDelay;

            // The surface data and physics material are looked up but not used to choose the
            // impact.
            var surfaceData = GetSurfaceData(foot, out var maxHitTransform, out var maxHitCollider, out var maxMagnitude, out var _, out var mixedTextures);
            var physicsMaterial = GetPhysicsMaterial(maxHitTransform, maxHitCollider, maxMagnitude, mixedTextures);
            if (playMovingImpact)
            {
                // Boarding takes precedence, then run when either axis input is at full magnitude
                // (1 or more), then EVA walk, then normal walk.
                impactType = _locomotion.IsVehicleAbility ? impacts.evaBoardingWalk :
                    Mathf.Abs(_locomotion.HorizontalMovement) >= 1 || Mathf.Abs(_locomotion.ForwardMovement) >= 1 ? impacts.run : (_locomotion.UseEvaAccleration ? impacts.evaWalk : impacts.walk);
                _lastFootstepTime = Time.time;
            }

            if (impactType != null)
            {
                if (!m_FindAudioSource || m_AudioSource == null)
                {
                    var audioClip = impactType.AudioClipSet != null ? impactType.AudioClipSet.GetAudioClip() : null;
                    if (audioClip != null)
                    {
                        var emitter = _locomotion.AudioSource.PlayOneShot(audioClip, impactType.VolumeMultiplier != null ? impactType.VolumeMultiplier.GetValue() : 1);
                        emitter.Parent = _locomotion.Transform;
                        // The volume is treated as decibels and converted to a linear gain before
                        // playing.
                        emitter.Volume = Opsive.Shared.Audio.MixerUtility.ConvertDBToLinear(emitter.Volume);
                        emitter.SetMixerGroup(m_FindAudioSource && m_AudioSource != null ? m_AudioSource.outputAudioMixerGroup : m_CharacterLayerManager.SoundMixerGroup);
                        emitter.SetRandomPitch(impactType.MinPitch, impactType.MaxPitch);
                        emitter.SetSpatialBlend(m_FindAudioSource && m_AudioSource != null ? m_AudioSource.spatialBlend : m_CharacterLayerManager.SoundSpatialBlend);
                        emitter.SetVolumeOverride(impactType.OverrideVolume);
                        // In space the earlier pitch and blend are overridden: a random pitch
                        // between 0.6 and 0.8, scaled by 0.6 to give about 0.36 to 0.48, and a
                        // mostly 2D blend.
                        if (_locomotion.IsInSpace)
                        {
                            emitter.SetSpatialBlend(0.1f);
                            emitter.SetRandomPitch(Opsive.Shared.Utility.MathUtility.RandomFloat(-0.1f, 0.1f) + 0.7f);
                            emitter.SetPitch(emitter.Pitch * 0.6f);
                        }
                        emitter.Play();
                    }
                }
                else
                {
                    var source = OldObjectPool.Instantiate(m_FindAudioSource ? m_AudioSource : (IsPlayerCharacter ? CharacterLayerManager.PlayerSoundPrefab : CharacterLayerManager.AISoundPrefab), foot.position, Quaternion.identity);
                    if (impactType.AudioClipSet != null)
                    {
                        // maxDistance is set again a few lines below, so only the later value
                        // takes effect.
                        source.maxDistance = AudioSourceExtension.MaxAudibleDistance;
                        source.clip = impactType.AudioClipSet.GetAudioClip();
                        source.maxDistance = m_FindAudioSource ? m_AudioSource.maxDistance : 20;
                        source.minDistance = m_FindAudioSource ? m_AudioSource.minDistance : 1;
                        source.volume = impactType.VolumeMultiplier != null ? impactType.VolumeMultiplier.GetValue() : 1;
                        source.outputAudioMixerGroup = m_FindAudioSource ? m_AudioSource.outputAudioMixerGroup : m_CharacterLayerManager.SoundMixerGroup;
                        source.pitch = UnityEngine.Random.Range(impactType.MinPitch, impactType.MaxPitch);
                        source.spatialBlend = m_FindAudioSource ? m_AudioSource.spatialBlend : m_CharacterLayerManager.SoundSpatialBlend;
                        AudioManager.Play(source);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Spawns the footstep effect at the specified location.
    /// </summary>
    /// <param name="foot">The transform of the foot.</param>
    /// <param name="flipFootprint">Should the footprint effect be flipped?</param>
    /// <param name="hit">Could the footstep effect hit anything?</param>
    public void SpawnFootStepEffect(Transform foot, bool flipFootprint, RaycastHit hit)
    {
        // Save a reference to the hit variable to be used when an animation event triggers a footstep. Use a member variable instead of a method parameter because
        // animations can't handle structs as a parameter.
        m_LastImpactHitInfo = hit;

        if (foot == null) { return; }

        var footData = new AnimationEventData(0.0f, foot);
        // When the character is on the ground and it raycasts to the ground to determine if it should play the impact, it may not actually hit anything because it has to hit
        // within less than one unit. This is to check the character a little higher than what it actually is to ensure the ray reaches the ground. The ground should be hit since
        // the character is slightly above it (if colliding with the ground).
        var groundScale = _locomotion.Scale;
        // The scale is doubled only for the raycast below and restored at the end of the method.
        _locomotion.Scale = 2;
        m_TestRaycastSurfaceEffect.DestroySpawnedObjects = !flipFootprint;
        RaycastHit groundHit = default;
        if ((m_TestRaycastSurfaceEffect.Invoke(footData) == false ||
            _locomotion.GetAbility<Opsive.UltimateCharacterController.Character.Abilities.Crouch>().IsActive) &&
            (m_CheckForGround && Physics.Raycast(m_Transform.position + ((_locomotion.Grounded ? 0.2f : 0.3f) * _locomotion.Up), -_locomotion.Up, out groundHit,
                0.2f + ((_locomotion.Grounded ? 0.2f : 0.3f) * 2 * _locomotion.Scale), _locomotion.ImmunityLayers, QueryTriggerInteraction.Ignore)))
        {
            // The effector is placed at the point where the ground raycast hit.
            m_ImpactEffector.transform.position = groundHit.point + (_locomotion.LocalLocationUp * (0.005f + (0.015f * _locomotion.Scale)));
            m_ImpactEffector.transform.rotation = QuaternionUtility.LookPositiveRotation(groundHit.normal);
        }
        var particleRotation = m_ImpactEffector.transform.rotation;
        var randomParticleRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), _locomotion.Up) * particleRotation;
        m_ImpactEffector.transform.rotation = randomParticleRotation;
        m_TestRaycastSurfaceEffect.DestroySpawnedObjects = true;
        // The random spin around Up is applied and then reverted, so the effector ends with its
        // earlier rotation.
        m_ImpactEffector.transform.rotation = particleRotation;
        _locomotion.Scale = groundScale;
    }
}
