using System.Collections.Generic;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The star system an orbit object moves in, seen from that object: the system's central
    /// body, its root orbit, and the objects in it that can be targeted.
    /// </summary>
    public class OrbitSystemLogic
    {
        private readonly OrbitObject _owner;

        public OrbitSystemLogic(OrbitObject owner)
        {
            _owner = owner;
            RootOrbit = new OrbitRoot(this);
        }

        /// <summary>
        /// The body the system turns around: the main object of the owner's sector.
        /// </summary>
        public OrbitObject SystemOriginObject => _owner.Sector != null ? _owner.Sector.Star : null;

        public OrbitRoot RootOrbit { get; }

        /// <summary>
        /// The objects in the owner's sector that can be targeted, alive and not the owner
        /// itself; the enemy the aggro handler rates highest comes first.
        /// </summary>
        public List<OrbitObject> GetValidTargets(AggroHandler aggroHandler)
        {
            var targets = new List<OrbitObject>();
            foreach (var candidate in UnityEngine.Object.FindObjectsOfType<OrbitObject>())
            {
                if (candidate == _owner || candidate.IsDestroyed || candidate.IsBeingDestroyed) continue;
                if (!candidate.IsTargetable || candidate.Sector != _owner.Sector) continue;
                targets.Add(candidate);
            }
            var favourite = aggroHandler != null ? aggroHandler.HighestAggroEnemy : null;
            if (favourite != null && targets.Remove(favourite))
            {
                targets.Insert(0, favourite);
            }
            return targets;
        }

        /// <summary>
        /// A motion for <paramref name="orbitObject"/> of its own, tied to no orbit of this system:
        /// what a shot leaves its shooter with.
        /// </summary>
        public OrbitLogic CreateOrbitDetached(OrbitObject orbitObject)
        {
            return new OrbitLogic(orbitObject);
        }

        /// <summary>
        /// Logs where <paramref name="orbit"/> heads, for debugging its steering.
        /// </summary>
        public void DEBUG_LookForwardConstrained(OrbitLogic orbit)
        {
            if (orbit == null) return;
            Debug.Log($"{orbit.OrbitObject.name} at {orbit.ObjectPosition} heading {orbit.Velocity}");
        }
    }
}
