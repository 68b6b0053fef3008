using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// The space the weapons look into: the objects of the client's sector, and the targets in
    /// reach of a point.
    /// </summary>
    public class SpaceController
    {
        public static SpaceController Instance { get; } = new SpaceController();

        /// <summary>
        /// The objects of the sector the client's ship is in; none without one.
        /// </summary>
        public List<OrbitObject> orbitObjects => GameSessionSector.ClientSector != null ? GameSessionSector.ClientSector.spaceObjects : new List<OrbitObject>();

        /// <summary>
        /// The colliders within range of the position that belong to something that takes damage
        /// and is not in the ignore list.
        /// </summary>
        public Collider[] FindTargetsInRange(float range, Vector3 position, List<IDamageReceiver> ignoreList = null)
        {
            var found = new List<Collider>();
            foreach (var collider in Physics.OverlapSphere(position, range))
            {
                var receiver = collider != null ? collider.GetComponentInParent<IDamageReceiver>() : null;
                if (receiver != null && (ignoreList == null || !ignoreList.Contains(receiver)))
                    found.Add(collider);
            }
            return found.ToArray();
        }
    }
}
