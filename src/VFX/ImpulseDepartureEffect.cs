using System.Collections;
using SYSALIN.Game;
using Opsive.Shared.Game;
using UnityEngine;
using Client;
using Opsive.UltimateCharacterController.Camera;

namespace VFX
{
    /// <summary>
    /// Short-lived departure effect that removes its own object once the destruction delay has passed,
    /// with an optional camera shake.
    /// </summary>
    public class ImpulseDepartureEffect : MonoBehaviour
    {
        public const string SHAKE_ID = "ImpulseDeparture";

        [SerializeField] public float destructionDelay = 4f;
        [SerializeField] public float particleDuration = 1f;
        [SerializeField] public LineRenderer[] lineRenderers;
        [SerializeField] public ParticleSystem[] particles;

        [SerializeField][Header("Camera shake effects")]
        public bool useCameraShakeOnDeparture;

        /// <summary>
        /// This is the maximum camera shake force strength.
        /// </summary>
        [SerializeField] public float maxAttenuation;

        public bool _tweening;
        public float _widthTimer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public IEnumerator Start()
        {
            // The object lives for destructionDelay seconds, so its visuals play out in full.
            yield return new WaitForSeconds(destructionDelay);
            Destroy(this.gameObject);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void TriggerCameraShake()
        {
            var controller = Camera.main.GetComponent<CameraController>();

            // Shake weakens as the camera pulls back: at the default distance the ratio is 1 and
            // the shake is maxAttenuation; at twice the default the ratio is 0.5, about halfway
            // down to 0.01. Lerp clamps ratios above 1.
            var attenuation =
                Mathf.Lerp(0.01f, maxAttenuation,
                    Game.Instance.GameplayController.DefaultCameraDistance / controller.TrackDistance);

            CameraController.StartShake(SHAKE_ID, attenuation, new Vector3(1f, 0.5f, 1.3f));
        }
    }
}
