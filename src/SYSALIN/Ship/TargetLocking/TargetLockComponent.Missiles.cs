/*
 * Collects the live orbit objects of the current client sector that lie within a range of a point,
 * for missile tracking. The sector is read afresh on each call.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.TargetLocking
{
    public partial class TargetLockComponent
    {
        /// <summary>
        /// The live objects of the client's sector within range of the position.
        /// </summary>
        public List<OrbitObject> GetAllOrbitObjectWithinMissileTracking(Vector3 position, float range)
        {
            var found = new List<OrbitObject>();
            var sector = GameSessionSector.ClientSector;
            // With no client sector the result is an empty list, never null.
            if (sector == null)
                return found;
            foreach (var orbitObject in sector.spaceObjects)
            {
                // Null and pending-destroy entries are skipped. The range test is inclusive, so an
                // object exactly at range is kept.
                if (orbitObject != null && !orbitObject.IsPendingDestroy && orbitObject.DistanceTo(position) <= range)
                    found.Add(orbitObject);
            }
            return found;
        }
    }
}
