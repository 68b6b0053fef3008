/*
 * Moves a barrel between its rest position and the position of a target transform, either directly
 * from a normalized recoil value or through DOTween recoil and recovery tweens. Start captures
 * both positions only when the module has a recoil feeder. A single _tween field holds the active
 * tween, so each new animation kills the previous one, including a pending recoil-to-recover
 * chain.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class WeaponBarrelRecoilEffect : ProjectileBarrelEffects
    {

        [Space(10)]
        [SerializeField] public Transform barrelRoot;
        [SerializeField] public Transform targetRoot;
        [SerializeField] public bool allowOverride;


        [Space(10)]
        [Header("RECOIL - May be overwritten by turret logic")]
        [SerializeField] public float recoilSpeed;
        [SerializeField] public Ease recoilEase;


        [Space(10)]
        [Header("RECOVER - May be overwritten by turret logic")]
        [SerializeField] public float recoverSpeed;
        [SerializeField] public Ease recoverEase;


        /// <summary>
        /// Writes are ignored unless allowOverride is set, while reads always return the serialized
        /// value.
        /// </summary>
        public float RecoilSpeed
        {
            set
            {
                if (allowOverride)
                    recoilSpeed = value;
            }
            get => recoilSpeed;
        }

        public float RecoverSpeed
        {
            set
            {
                if (allowOverride)
                    recoverSpeed = value;
            }
            get => recoverSpeed;
        }


        public Tweener _tween;
        public Vector3 _originalPosition;
        public Vector3 _targetPosition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            if (_barrel.AssignedModule.HasRecoilFeeder)
            {
                _originalPosition = barrelRoot.localPosition;
                // Without a recoil feeder, both cached positions keep their default of (0, 0, 0).
                _targetPosition = targetRoot.localPosition;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRecoilChanged(float value)
        {
            // Vector3.Lerp clamps value to [0, 1]: 0 is the rest position, 1 is the target and 0.5
            // is the midpoint.
            barrelRoot.localPosition = Vector3.Lerp(_originalPosition, _targetPosition, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoilAnimation()
        {
            _tween.Kill();
            barrelRoot.localPosition = _originalPosition;
            // OnComplete chains the recovery, which kills this finished tween and stores the
            // recover tween in its place.
            _tween = barrelRoot.DOLocalMove(_targetPosition, recoilSpeed).SetEase(recoilEase).OnComplete(PlayRecoverRecoilAnimation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoilAnimationNoRecover()
        {
            // Snapping before Kill does no harm, because Kill stops the old tween without
            // completing it.
            barrelRoot.localPosition = _originalPosition;
            _tween.Kill();
            _tween = barrelRoot.DOLocalMove(_targetPosition, recoilSpeed).SetEase(recoilEase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoverRecoilAnimation()
        {
            _tween.Kill();
            _tween = barrelRoot.DOLocalMove(_originalPosition, recoverSpeed).SetEase(recoverEase);
        }
    }
}
