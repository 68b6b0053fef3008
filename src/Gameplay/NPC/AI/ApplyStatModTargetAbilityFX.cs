/*
 * Drives a laser guide line toward an ApplyStatModTargetAbility's active target and exposes debuff
 * UnityEvents. Each Update shows the line only while activeTarget is set and the AI's identity
 * observes the target's identity. In that case it turns laserGuideLineRoot toward the target
 * through SmoothLookAt. The subscribe overrides add nothing to the base toggleable relay.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Events;
using VFX.Weapons;

namespace Gameplay.NPC.AI
{
    public class ApplyStatModTargetAbilityFX : ToggleableNpcAbilityFX<ApplyStatModTargetAbility>
    {
        public UnityEvent OnDebuffActive;
        public UnityEvent OnDebuffInactive;
        [SerializeField]
        public LaserGuideLine laserGuideLine;
        [SerializeField]
        public Transform laserGuideLineRoot;
        [SerializeField]
        public float lookAtSmoothness;
        public OrbitObject activeTarget;
        public override void SubscribeToAbility()
        {
            base.SubscribeToAbility();
        }

        public override void UnsubscribeToAbility()
        {
            base.UnsubscribeToAbility();
        }
        public void Update()
        {
            // Hidden whenever there is no target; the branch below also hides it when the target
            // is not observed.
            laserGuideLine.enabled = activeTarget != null;
            if (activeTarget != null)
            {
                if (ai.GetComponent<OrbitObject>().Identity.ObserverIntersects(activeTarget.Identity))
                {
                    SmoothLookAt(laserGuideLineRoot, activeTarget.transform.position);
                }
                else
                {
                    laserGuideLine.enabled = false;
                }
                
            }
        }
        public void TargetSlowedDown(OrbitObject target)//modes or states can inherit from this behaviour and change things inside to achieve more complex and responsive states.
        {

        }

        /// <summary>
        /// Adjusts turret towards direction of its current target.
        /// </summary>
        public void SmoothLookAt(Transform objectToRotate, Vector3 targetPosition)
        {
            // A zero offset is skipped because LookRotation has no direction to face.
            if ((targetPosition - objectToRotate.position) != Vector3.zero)
            {
                DebugExtension.DebugPoint(targetPosition, duration: 1f, pointScale: 100f);
                Quaternion rotation = Quaternion.LookRotation((targetPosition - objectToRotate.position).normalized);
                // Turns a fixed fraction of the remaining angle per call: with lookAtSmoothness
                // 0.1, each call covers a tenth of what is left.
                objectToRotate.rotation = Quaternion.Slerp(objectToRotate.rotation, rotation, lookAtSmoothness);
            }
        }
    }
}
