/*
 * Each frame advances the module's timer and then drives the feeder animation from the ammo count.
 * The animator's normalized time is set to the share of the module's fire count already used, and
 * it is only written when the ammo count has changed since the last frame.
 */
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace Code.Client.Ship.ShipControls.Modules
{
    public class KineticPointDefenseMediator : AbstractModuleMediator<KineticPointDefenseModule>
    {
        [SerializeField] public Animator feederAnimator;

        public float _currentNormalizedTime = 0f;
        public static readonly int NormalizedTime = Animator.StringToHash("Normalized_Time");
        
        public float _previousAmmoCount;
        
        public void Update()
        {
            Module.UpdateTimer();
            HandleAnimations();
        }

        public void HandleAnimations()
        {
            if (feederAnimator != null)
            {
                if (_previousAmmoCount != Module.AmmoCount)
                {
                    _previousAmmoCount = Module.AmmoCount;
                    float maxFireCount = Module.FireCount;
                    // A full load gives 0 and an empty one gives 1. For example, with AmmoCount 3
                    // and FireCount 4, the result is 1 - 3/4 = 0.25.
                    _currentNormalizedTime = 1f - (_previousAmmoCount / maxFireCount);
                    feederAnimator.SetFloat(NormalizedTime, _currentNormalizedTime);
                }
            }
        }
    }
}
