/*
 * Moves a transform between its starting local position and an offset position with DOTween. Start
 * caches both positions, so the play methods must run after it. A recoil tween snaps back to the
 * start and moves out over recoilSpeed seconds; in the full variant, OnComplete then chains the
 * recovery tween.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class SimpleRecoilEffect : MonoBehaviour
    {
        [SerializeField] public Vector3 targetLocalOffset;

        [Space(10)]
        [Header("RECOIL - May be overwritten by turret logic")]
        [SerializeField] public float recoilSpeed;
        [SerializeField] public Ease recoilEase;
        [Space(10)]
        [Header("RECOVER - May be overwritten by turret logic")]
        [SerializeField] public float recoverSpeed;
        [SerializeField] public Ease recoverEase;

        public Transform _transform;
        public Vector3 _originalPosition;
        public Vector3 _targetPosition;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            _transform = transform;
            _originalPosition = transform.localPosition;
            // For example, a start of (0, 0, 0) with an offset of (0, 0, -0.2) gives a target of
            // (0, 0, -0.2).
            _targetPosition = _originalPosition + targetLocalOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoilAnimation()
        {
            _transform.localPosition = _originalPosition;
            _transform.DOLocalMove(_targetPosition, recoilSpeed).SetEase(recoilEase).OnComplete(PlayRecoverRecoilAnimation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoilAnimationNoRecover()
        {
            _transform.localPosition = _originalPosition;
            _transform.DOLocalMove(_targetPosition, recoilSpeed).SetEase(recoilEase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayRecoverRecoilAnimation()
        {
            // Tweens from wherever the transform is now, so recovery can begin mid-recoil.
            _transform.DOLocalMove(_originalPosition, recoverSpeed).SetEase(recoverEase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestFire()
        {
            PlayRecoilAnimation();
            // nameof keeps the Invoke string tied to the method name; the recover tween starts 0.2
            // seconds after the recoil begins.
            Invoke(nameof(TestFire2), 0.2f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TestFire2()
        {
            PlayRecoverRecoilAnimation();
        }
    }
}
