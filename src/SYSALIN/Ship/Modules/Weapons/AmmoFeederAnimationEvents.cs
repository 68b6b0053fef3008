/*
 * Stops the feeder's ammo sounds when the animator's normalizedTime parameter changes sign. It
 * compares each frame's value with the one saved from the previous frame.
 */
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    public class AmmoFeederAnimationEvents : MonoBehaviour
    {
        [SerializeField] public Animator animator;
        [SerializeField] public StudioEventEmitter ammoUpToTurret;
        [SerializeField] public StudioEventEmitter ammoDownFromTurret;
        public float _previousNormalizedTime;
        public static readonly int _normalizedTime;
        public bool _isPlaying;

        public void Update()
        {
            var currentNormalizedTime = animator.GetFloat(_normalizedTime);
            // If changing directions...
            if (currentNormalizedTime > 0 && _previousNormalizedTime < 0)
                ammoDownFromTurret.Stop();
            // Only a real sign flip counts: a value of exactly zero on either frame stops nothing.
            if (currentNormalizedTime < 0 && _previousNormalizedTime > 0)
                ammoUpToTurret.Stop();

            // Save this frame for next iteration
            _previousNormalizedTime = currentNormalizedTime;
        }

        static AmmoFeederAnimationEvents()
        {
            // The parameter hash is computed once and shared by every instance.
            _normalizedTime = Animator.StringToHash("normalizedTime");
        }
    }
}
