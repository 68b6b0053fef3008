/*
 * Applies one stored force to a rigidbody a set number of seconds after each enable, using
 * MonoBehaviour.Invoke to schedule the call.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX
{
    public class DelayRigidbodyAddForce : MonoBehaviour
    {
        [SerializeField] public Rigidbody rb;
        [SerializeField] public float delay;
        [SerializeField] public Vector3 force;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            rb = GetComponent<Rigidbody>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Each enable schedules one more call; Invoke finds the method by its name string,
            // which nameof keeps in step with renames.
            Invoke(nameof(DelayedAddForce), delay);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DelayedAddForce()
        {
            // Acceleration mode applies the force independent of the body's mass.
            rb.AddForce(force, ForceMode.Acceleration);
        }   
    }
}
