/*
 * Plays a short arrival effect: Play shows the visual objects, grows each particle system from a
 * small scale with a tween and restarts it, then enables the component so that Update runs for
 * about one second. Update pulses the line-renderer widths with an oscillation of growing
 * amplitude and keeps the collected mesh renderers visible until the timer reaches one, then hides
 * them and disables itself. An optional camera shake fires on each Play.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

namespace VFX
{
    public class ImpulseArrivalEffect : MonoBehaviour
    {
        public const string SHAKE_ID = "ImpulseArrival";

        [SerializeField] public GameObject[] visuals;

        [Header("Various visual effect properties")]
        [SerializeField] public float particleDuration;
        [SerializeField] public ParticleSystem[] particles;
        [SerializeField] public LineRenderer[] lineRenderers;

        [Header("Camera shake effects")]
        [SerializeField] public bool useCameraShakeOnArrival = true;
        [SerializeField] public float maxAttenuation = 1.5f;

        public float _widthTimer;
        public bool _isTweening;
        public List<MeshRenderer> _meshRenderers;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // The visuals stay hidden until Play shows them.
            foreach (var v in this.visuals)
                v.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Play()
        {
            foreach (var v in this.visuals)
                v.SetActive(true);

            foreach (var particle in this.particles)
            {
                // Tweens from 5% to full size over particleDuration; Ease.OutBack overshoots
                // slightly before it settles.
                particle.transform.localScale = 0.05f * Vector3.one;
                particle.transform.DOScale(1.0f, particleDuration).SetEase(Ease.OutBack);
                // Particles under an inactive parent are still scaled but are not played.
                if (particle.gameObject.activeInHierarchy == true)
                    particle.Play(true);
            }

            _widthTimer = 0.0f;
            // Enabling lets Update run, and Update disables the component again once the
            // one-second timer completes.
            this.enabled = true;

            if (useCameraShakeOnArrival == false)
                return;

            TriggerCameraShake();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // _widthTimer counts seconds since Play; once it reaches 1 the meshes are hidden and
            // updates stop.
            if (_widthTimer >= 1.0f)
            {
                HideMeshes();
                this.enabled = false;
            }
            else
            {
                ShowMeshes();
                _widthTimer += Time.deltaTime;
            }

            // The width is 0.1·sin(6.5πt)·2^(10(t−1)), whose amplitude grows from about 0.0001
            // near t = 0 to 0.1 at t = 1, where sin(6.5π) = 1 gives exactly 0.1.
            var v = 0.1f * (Mathf.Sin((13.0f / 2.0f) * Mathf.PI * _widthTimer) *
                            Mathf.Pow(2.0f, 10.0f * (_widthTimer - 1.0f)));

            foreach (var lr in this.lineRenderers)
                lr.widthMultiplier = v;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAllMeshRenderers(Transform targetTransform)
        {
            // Recurses into the children but stops at the first MeshRenderer on each branch, so
            // renderers nested below an object that has one are not collected.
            foreach (Transform t in targetTransform)
            {
                if (t.transform.TryGetComponent(out MeshRenderer meshRenderer) == true)
                {
                    _meshRenderers.Add(meshRenderer);
                    continue;
                }

                GetAllMeshRenderers(t);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideMeshes()
        {
            foreach (var renderer in _meshRenderers)
                renderer.enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMeshes()
        {
            foreach (var renderer in _meshRenderers)
                renderer.enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerCameraShake()
        {
            // The shake uses the shake controller's own impulse-jump preset.
            CameraShakeController.Singleton.TriggerShake(CameraShakeController.CameraShakeShipImpulseJump);
        }
    }
}
