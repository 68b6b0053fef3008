using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject : IDamageSource
    {
        /// <summary>
        /// How many objects this one has destroyed.
        /// </summary>
        public int Killed;

        /// <summary>
        /// How much damage this one has dealt without destroying its target.
        /// </summary>
        public int Offensive;

        /// <summary>
        /// The object's main collider: its first own collider, else one below it.
        /// </summary>
        public Collider _collider => _myColliders != null && _myColliders.Length > 0 && _myColliders[0] != null
            ? _myColliders[0]
            : GetComponentInChildren<Collider>();

        /// <summary>
        /// The orbit object this one is a part of; null for an object standing alone.
        /// </summary>
        public OrbitObject ParentOrbitObject => spatialParent;

        /// <summary>
        /// The object that keeps the tallies for this one: the root of its parts, or itself.
        /// </summary>
        public OrbitObject GetOrbitObject() => Owner;
    }
}
