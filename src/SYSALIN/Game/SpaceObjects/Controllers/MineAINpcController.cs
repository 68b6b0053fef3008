using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The mine AI of a craft: the targets it may go for, the one it is forced onto, and its
    /// spawning, which hands the forced target to the craft's mine controller.
    /// </summary>
    public class MineAINpcController : MonoBehaviour
    {
        public readonly List<OrbitObject> targets = new List<OrbitObject>();

        /// <summary>
        /// The target the mine must chase, whatever else is near.
        /// </summary>
        public OrbitObject forceTarget;

        /// <summary>
        /// Set for the mine to come out at the next Spawn.
        /// </summary>
        public bool DoSpawn;

        public void AddTarget(OrbitObject target)
        {
            if (target != null && !targets.Contains(target))
                targets.Add(target);
        }

        /// <summary>
        /// Brings the mine out when DoSpawn is set, already chasing the forced target (else its
        /// first target).
        /// </summary>
        public void Spawn()
        {
            if (!DoSpawn)
                return;
            DoSpawn = false;
            gameObject.SetActive(true);

            var mine = GetComponent<ProximityMineController>();
            OrbitObject target = forceTarget != null ? forceTarget : (targets.Count > 0 ? targets[0] : null);
            if (mine != null && target != null)
                mine._target = target;
        }
    }
}
