/*
 * Draws a guide line towards the target of an ActApplyStatMod action. While a triggered action
 * runs, the line root is shown, its end follows the target and the root turns smoothly towards it.
 * Once the action is done, the root is hidden.
 */
using UnityEngine.Events;
using VFX.Weapons;

namespace Gameplay.NPC.AI
{
    using UnityEngine;

    public class ActApplyStatModFX : AIActionFX<ActApplyStatMod>
    {
        public UnityEvent OnDebuffActive;
        public UnityEvent OnDebuffInactive;
        [SerializeField] LaserGuideLine laserGuideLine;
        [SerializeField] Transform laserGuideLineRoot;
        [SerializeField] float lookAtSmoothness;
        bool _hasTriggered;

        public void Update()
        {
            if (_hasTriggered && Action.IsDone() == false)
            {
                laserGuideLine.CurveUpdate();
                laserGuideLineRoot.gameObject.SetActive(true);
                laserGuideLine.EndPoint = Action.Target.Position;

                SmoothLookAt(laserGuideLineRoot, Action.Target.Position);
            }
            else if (_hasTriggered && Action.IsDone())
            {
                
                // The hiding and flag clearing happen only once, so later frames do nothing until
                // the next trigger.
                laserGuideLineRoot.gameObject.SetActive(false);
                _hasTriggered = false;
            }
        }

        public void SmoothLookAt(Transform objectToRotate, Vector3 targetPosition)
        {
            Vector3 objectPosition = objectToRotate.transform.position;
            Vector3 direction = targetPosition - objectPosition;
            // FromToRotation gives the turn from the current forward onto the direction. The
            // rotation is blended towards it by lookAtSmoothness × the fixed time step on each
            // call.
            Quaternion toRotation = Quaternion.FromToRotation(objectToRotate.transform.forward, direction);
            objectToRotate.transform.rotation =
                Quaternion.Lerp(objectToRotate.transform.rotation, toRotation, lookAtSmoothness * Time.fixedDeltaTime);

        }

    }
}
