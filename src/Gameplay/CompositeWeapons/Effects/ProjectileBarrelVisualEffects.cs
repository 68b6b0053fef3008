/*
 * Plays muzzle effects for a projectile barrel, choosing between per-shot bursts and a continuous
 * stream by whether the module has a spin-up feeder. Without a spin-up feeder, each shot sends a
 * Spawn event to the continuous VFX graph and emits one particle. With one, fire start turns the
 * VFX and particle emission on and fire stop turns them off. Every fire start also spawns the
 * single-fire nozzle effect once, and the end of spin-up stops and clears the continuous effects.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.VFX;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ProjectileBarrelVisualEffects : ProjectileBarrelEffects
    {
        [Header("Single fire refs")]
        [SerializeField] public ParticleSystem singleFireNozzleParticle;
        [SerializeField] public VisualEffect singleFireNozzleVFX;
        [SerializeField] public CameraShakeEffectTrigger singleFireCameraShakeTrigger;

        [Header("Continuous fire refs")]
        [SerializeField] public VisualEffect continuousNozzleFireVisualEffect;
        [SerializeField] public ParticleSystem continuousNozzleFireParticle;
        [SerializeField] public CameraShakeEffectTrigger continuousCameraShakeTrigger;

        [Header("Other refs")]
        [SerializeField] public ParticleSystem nozzleLingerParticle;

        public bool hasFiredForSpinDown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFire()
        {
            // Spin-up weapons skip per-shot bursts because OnFireStarted has already switched
            // their stream on.
            if (_barrel.AssignedModule.HasSpinupFeeder == false)
            {
                continuousNozzleFireVisualEffect.SendEvent("Spawn");
                continuousNozzleFireParticle.Emit(1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStarted()
        {
            if (_barrel.AssignedModule.HasSpinupFeeder == false)
            {
                continuousNozzleFireVisualEffect.SendEvent("Spawn");
                continuousNozzleFireParticle.Emit(1);
            }
            else
            {
                continuousNozzleFireVisualEffect.Play();
                // Particle module accessors return structs that write through to the system, so
                // setting enabled on these locals changes the live particle system.
                var shape = continuousNozzleFireParticle.shape;
                shape.enabled = true;
                ParticleSystem.EmissionModule emission = continuousNozzleFireParticle.emission;
                emission.enabled = true;
            }

            singleFireNozzleVFX.SendEvent("Spawn");
            // Runs on every fire start, whichever feeder the module has.
            singleFireNozzleParticle.Emit(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStopped()
        {
            if (_barrel.AssignedModule.HasSpinupFeeder)
            {
                continuousNozzleFireVisualEffect.Stop();
                var shape = continuousNozzleFireParticle.shape;
                shape.enabled = false;
                ParticleSystem.EmissionModule emission = continuousNozzleFireParticle.emission;
                emission.enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSpinUpStart()
        {
            base.OnSpinUpStart();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSpinUpChanged(float amountNormalized)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnSpinUpEnd()
        {
            continuousNozzleFireVisualEffect.Stop();
            continuousNozzleFireParticle.Stop();
            // Clear removes particles already alive, so the stream vanishes at once instead of
            // fading out.
            continuousNozzleFireParticle.Clear();
        }
    }
}
