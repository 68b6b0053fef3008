using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A point on the weapon where firing kicks back: each shot pushes the nearest rigidbody above
    /// it backwards along the point's forward axis.
    /// </summary>
    public class PointOfForce : MonoBehaviour
    {
        public float RecoilForce = 1f;

        public void PerformRecoil(int shots)
        {
            if (shots <= 0)
                return;

            var body = GetComponentInParent<Rigidbody>();
            if (body == null)
                return;

            body.AddForceAtPosition(-transform.forward * (RecoilForce * shots), transform.position, ForceMode.Impulse);
        }
    }
}
