/*
 * Spins a rigidbody about Axis at DegreesPerSecond, using the rotation captured in Awake as the
 * starting pose.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Utilities
{
    public class NetworkSynchedRotateOverTime : MonoBehaviour
    {
        public Rigidbody RigidbodyToRotate;
        public Vector3 Axis;
        public float DegreesPerSecond;

        private Quaternion initialRotation = Quaternion.identity;

        public void Awake()
        {
            if (RigidbodyToRotate == null) RigidbodyToRotate = GetComponent<Rigidbody>();
            if (RigidbodyToRotate != null) initialRotation = RigidbodyToRotate.rotation;
        }

        public void Reset()
        {
            if (RigidbodyToRotate == null) RigidbodyToRotate = GetComponent<Rigidbody>();
        }

        public void FixedUpdate()
        {
            // The angle comes from Time.time rather than being added up each step: 90 degrees per
            // second about Y at time 2 gives 180 degrees, applied on top of initialRotation.
            if (RigidbodyToRotate != null) RigidbodyToRotate.MoveRotation(Quaternion.Euler(DegreesPerSecond * Time.time * Axis) * initialRotation);
        }
    }
}
