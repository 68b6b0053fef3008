/*
 * Aims a lock-on guide line at the unit a turret is targeting, through the TrackTarget method of
 * its base class.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using Sirenix.OdinInspector;
using UnityEngine;

namespace VFX.Weapons
{
    public partial class AutoTurretLockOnEffect : LockOnEffect
    {
        [SerializeField]
        public WeaponScope scope;

        public WeaponTarget trackedTarget;

        public bool isActiveElement;
    
        public override void TrackTarget()
        {
            // A target counts only while this is the active element and the tracked target holds a
            // unit. Otherwise the line hides and the rotation stays as it was. trackedTarget
            // itself must be set before this runs.
            var target = isActiveElement && trackedTarget.TargetedUnit != null ? trackedTarget.TargetedUnit.transform : null;
            line.isActive = target != null;
            if (target != null)
            {
                (thisTransform != null ? thisTransform : transform).LookAt(target);
            }
        }
    }
}
