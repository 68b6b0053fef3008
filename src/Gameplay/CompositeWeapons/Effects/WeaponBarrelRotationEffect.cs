/*
 * Rotates a barrel transform from barrel events in one of two modes, chosen by
 * addChargeUpRotation. In one mode, charge-up progress sets a rotation between identity and
 * rotationAmount; in the other, a recoil value blends from an offset rotation back to the rest
 * rotation. Start records the rest rotation and OnDestroy restores it.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class WeaponBarrelRotationEffect : ProjectileBarrelEffects
    {
        [SerializeField] public Transform barrelRoot;
        [SerializeField] public Vector3 rotationAmount;


        [SerializeField] public float recoilSpeed;
        [SerializeField] public Ease recoilEase;
        [SerializeField] public Ease recoverEase;
        [SerializeField] public bool addChargeUpRotation;

        public Quaternion _originalRotation;
        public float _recoverSpeed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            if (barrelRoot == null)
                barrelRoot = transform;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            _originalRotation = barrelRoot.localRotation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
            barrelRoot.localRotation = _originalRotation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRecoilChanged(float value)
        {
            if (addChargeUpRotation)
                return;
            // A value of 0 gives the rest rotation plus rotationAmount and 1 gives the rest
            // rotation. With rotationAmount (0, 0, 30), a value of 0.5 is 15 degrees off rest.
            barrelRoot.localRotation = Quaternion.Lerp(Quaternion.Euler(_originalRotation.eulerAngles + rotationAmount),
                Quaternion.Euler(_originalRotation.eulerAngles), value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnChargeUpChanged(float value)
        {
            if (addChargeUpRotation == false)
                return;
            // Ignores the rest rotation: with rotationAmount (0, 0, 90), a value of 0.5 gives 45
            // degrees around Z from identity.
            barrelRoot.localRotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), Quaternion.Euler(rotationAmount), value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFire()
        {
            PlayRotationAnimation();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRotationAnimation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoverRotationAnimation()
        {
            barrelRoot.DOLocalRotateQuaternion(_originalRotation, _recoverSpeed)
                .SetEase(recoverEase);
        }
    }
}
