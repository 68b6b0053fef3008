/*
 * Eases a composite weapon's Stretch toward its target stretch. The target is raised by how far
 * this transform is turned from rest and by the pivot's upward pitch. It only acts on modules
 * whose turret rotates locally.
 */
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public class WeaponChairRotationController
        : MonoBehaviour
    {
        [SerializeField]
        public CompositeWeaponModule compositeWeaponModule;

        [SerializeField]
        public float yawMultiplier;

        [SerializeField]
        public float pitchMultiplier;

        [SerializeField]
        public AnimationCurve interpolationCurve;

        [SerializeField]
        public float maxRotationSpeed;

        public Transform _thisTransform;

        public void Awake()
        {
            _thisTransform = transform;

            // Awake repeats the Reset lookup, so instances that were never reset in the editor
            // still find their module.
            if (compositeWeaponModule == null && transform.parent != null)
            {
                compositeWeaponModule = transform.parent.GetComponentInParent<CompositeWeaponModule>();
            }
        }

        public void Reset()
        {
            if (compositeWeaponModule == null && transform.parent != null)
            {
                compositeWeaponModule = transform.parent.GetComponentInParent<CompositeWeaponModule>();
            }
        }

        public void Update()
        {
            if (!compositeWeaponModule)
                return;

            // Only modules that rotate locally are driven; other rotation methods and a missing
            // pivot leave Stretch as it is.
            if (compositeWeaponModule.TurretMethod != RotationMethod.Local)
                return;

            if (!compositeWeaponModule.pivot)
                return;

            var pivot = compositeWeaponModule.pivot;
            var pivotWorld = pivot.worldRotation;

            var strechTarg = compositeWeaponModule.TargetStretch;

            {
                // Quaternion.Angle gives an unsigned 0 to 180 degrees, so turning either way
                // raises U; a 90 degree turn with yawMultiplier 0.5 adds 0.25.
                var yaw = Quaternion.Angle(_thisTransform.localRotation, Quaternion.identity);

                if (yaw > 0)
                {
                    strechTarg.U += (yaw / 180) * yawMultiplier;
                }
            }

            {
                // Only a positive pitch raises V; a pitch of 45 with pitchMultiplier 2 adds 0.5.
                var yawPitch = QuaternionHelper.GetYawPitch(pivotWorld.eulerAngles);
                var pitch = yawPitch.y;

                if (pitch > 0)
                {
                    strechTarg.V += (pitch / 180) * pitchMultiplier;
                }
            }

            // maxRotationSpeed caps the change per second; at 1, with a 0.02 s frame, Stretch
            // moves at most 0.02 toward the target.
            compositeWeaponModule.Stretch =
                Vector2.MoveTowards(
                    compositeWeaponModule.Stretch,
                    strechTarg,
                    maxRotationSpeed * Time.deltaTime
                );
        }
    }
}
