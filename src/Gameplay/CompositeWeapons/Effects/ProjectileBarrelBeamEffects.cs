/*
 * Drives recoil tweens on a set of SimpleRecoilEffect components for a beam weapon. Start adds
 * OnMaxFire to the AmmoBeamModule's maximum-charge event, which pushes every recoil effect out
 * without recovering. The recovery tweens run when firing stops, but only if the module has a
 * post-fire recovery feeder.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ProjectileBarrelBeamEffects : ProjectileBarrelEffects
    {
        [SerializeField] public SimpleRecoilEffect[] recoilEffects;
        [SerializeField] public SYSALIN.Client.Ship.Views.Diode diode;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // The explicit cast throws unless the barrel's ammo module is an AmmoBeamModule;
            // OnDestroy repeats the same cast to unsubscribe.
            AmmoBeamModule ammo_beam_module = (AmmoBeamModule) _barrel.AssignedModule.AssignedAmmoModule;

            ammo_beam_module.MaximumChargeUpEvent.AddListener(OnMaxFire);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
            AmmoBeamModule ammo_beam_module = (AmmoBeamModule)_barrel.AssignedModule.AssignedAmmoModule;

            ammo_beam_module.MaximumChargeUpEvent.RemoveListener(OnMaxFire);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStopped()
        {
            // Recovery is tied to this feeder; without it this override does nothing.
            if (_barrel.AssignedModule.HasPostFireRecoveryFeeder)
                OnPostFireRecover();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMaxFire()
        {
            for (int i = 0; i < recoilEffects.Length; i++)
                recoilEffects[i].PlayRecoilAnimationNoRecover();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPostFireRecover()
        {
            for (int i = 0; i < recoilEffects.Length; i++)
                recoilEffects[i].PlayRecoverRecoilAnimation();
        }
    }
}
