/*
 * Defines a serializable mission step about collecting a referenced object from space onto the
 * ship. It has flags for marking objects in space and on the ship. It reports a fixed update
 * interval of 1, and its marker query yields no targets.
 */
using System.Collections.Generic;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using Gameplay.Carryables;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using UnityEngine;
using System.Collections;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    ///     Colect objects in space and store them on ship.
    /// </summary>
    [System.Serializable]
    public class PickupCarryableObject : MissionBehaviour
    {
        [UnityEngine.SerializeField] public CsObjectReference objectRequired;
        [UnityEngine.SerializeField] public bool markObjectsInSpace;
        [UnityEngine.SerializeField] public bool markObjectsOnShip;

        /// <summary>
        /// Overrides the base interval with the constant 1, which does not depend on any field.
        /// </summary>
        public override float UpdateInterval
        {
            get { return 1f; }
        }

        public override void Run()
        {
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Returns an empty sequence, so no markers appear whatever the marking flags are set
            // to.
            yield break;
        }

        //--------------------------------
        //  Class Methods 
        //--------------------------------

        public override void CheckCompletionState()
        {
        }
    }
}
