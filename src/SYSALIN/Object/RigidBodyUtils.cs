using UnityEngine;

namespace SYSALIN.Object
{
    /// <summary>
    /// Lookups of the physics bodies that make up an object.
    /// </summary>
    public static class RigidBodyUtils
    {
        /// <summary>
        /// Every rigidbody on the root and below it, inactive ones included; empty for no root.
        /// </summary>
        public static Rigidbody[] GatherAllRigidbodiesForObject(Transform root)
        {
            return root != null ? root.GetComponentsInChildren<Rigidbody>(true) : new Rigidbody[0];
        }
    }
}
