/*
 * Aims a lock-on guide line at the target of the kinetic point defense module, and checks again
 * every frame.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;

namespace VFX.Weapons
{
    public partial class KPDLockOnEffect : LockOnEffect
    {
        [SerializeField]
        public KineticPointDefenseModule kpd;

        /// <summary>
        /// Unity calls Update once per frame, so the line's visibility and aim follow target
        /// changes without outside calls.
        /// </summary>
        public void Update()
        {
            TrackTarget();
        }
    
        public override void TrackTarget()
        {
            // With no module or no valid target, the line hides and the transform keeps its last
            // rotation.
            var target = kpd != null && kpd.HasValidTarget ? kpd.TargetTransform : null;
            line.isActive = target != null;
            if (target != null)
            {
                (thisTransform != null ? thisTransform : transform).LookAt(target);
            }
        }
    }
}
