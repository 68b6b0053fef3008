using UnityEngine;

namespace Gameplay.Repulsion
{
    /// <summary>
    /// All three fields default to zero in a newly created asset.
    /// </summary>
    [CreateAssetMenu(fileName = "new Repulsion setting", menuName = "ScriptableObjects/Repulsion setting")]
    public class RepulsionSettings : ScriptableObject
    {
        public float SpeedMltp;
        public float ForceMltp;
        public float MaxForce;

        /// <summary>
        /// The velocity change that a repulsion force gives: the force scaled by ForceMltp, capped
        /// at MaxForce when that is set, then scaled by SpeedMltp.
        /// </summary>
        public Vector3 ConvertForceToVelocity(Vector3 force)
        {
            Vector3 scaled = force * ForceMltp;
            if (MaxForce > 0f)
            {
                scaled = Vector3.ClampMagnitude(scaled, MaxForce);
            }
            return scaled * SpeedMltp;
        }

        /// <summary>
        /// Draws the reach of the strongest push around the object in the editor.
        /// </summary>
        public void OnDrawGizmos(GameObject target)
        {
            if (target == null)
            {
                return;
            }
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(target.transform.position, MaxForce * SpeedMltp);
        }
    }
}
