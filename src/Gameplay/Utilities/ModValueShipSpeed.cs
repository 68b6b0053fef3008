/*
 * A dynamic value that sorts the local orbit object's speed into tiers 0 to 3. A repeating
 * scheduled check works out the tier again and calls InformValueChange only when it differs, so
 * listeners are not woken on every check; GetCount returns the last stored tier.
 */
namespace Gameplay.Utilities
{
    using SYSALIN.Space;
    using Gameplay.Power;
    using System;
    using UnityEngine;
    using Utilities;

    [Serializable]
    public class ModValueShipSpeed : ModDynamicScalingValue
    {
        public float TierThreshold = 10;
        public int _activeSpeedTier = 0;
        public RepeatEventScheduler.RepeatEventHandle _speedCheckHandle;

        public override void OnInitialize()
        {
            _speedCheckHandle = RepeatEventScheduler.ScheduleActionRepeating(3.0f, true, SpeedCheck);
        }

        public void SpeedCheck()
        {
            // With no local object the check is skipped and the stored tier stays as it was.
            var local = OrbitObject.Local;
            if (local != null) 
            {
                // Example with TierThreshold 10: a velocity magnitude of 5 scales to 18, giving
                // tier 1; 10 scales to 36, giving tier 3; anything higher is clamped to 3.
                float currentSpeed = local.WorldVelocity.magnitude * 3.6f;
                int lastTier = _activeSpeedTier;
                int currentTier = Mathf.Clamp((int)Math.Floor(currentSpeed / TierThreshold), 0, 3);

                if (lastTier != currentTier) 
                {
                    _activeSpeedTier = currentTier;
                    InformValueChange();
                }
            }
        }

        public override void OnDestroy()
        {
            // The handle is cleared after cancelling, so a second OnDestroy does nothing.
            if (_speedCheckHandle != null)
            {
                RepeatEventScheduler.CancelEvent(_speedCheckHandle);
                _speedCheckHandle = null;
            }
        }

        public override int GetCount()
        {
            return _activeSpeedTier;
        }

        public override string Description()
        {
            return GetValue() + " SPEED TIERS";
        }
    }
}
