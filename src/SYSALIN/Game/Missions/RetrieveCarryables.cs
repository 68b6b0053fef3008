/*
 * Defines a serializable mission step for retrieving a referenced object. The completion mode,
 * wanted count, count-hiding and scan-gated marker options are set in the inspector. Runtime lists
 * track target objects, objects on the ship and chests. It reports a fixed update interval of 1,
 * and its marker query yields nothing.
 */
using System.Collections.Generic;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Server.Game.Loot;
using UnityEngine;
using System.Collections;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    ///     Basic implementation of the retrieval mechanic.
    /// </summary>
    [System.Serializable]
    public class RetrieveCarryables : MissionBehaviour
    {
        [UnityEngine.SerializeField] public CsObjectReference objectRequired;
        [UnityEngine.SerializeField] public CompletionCriteria completionCriteria;
        [UnityEngine.SerializeField] public int wantedCount;
        [UnityEngine.SerializeField] public bool hideCount;
        [UnityEngine.SerializeField] public bool markerRequiresScan;

        public List<AbstractCloneStarObject> targetObjects = new();
        /// <summary>
        /// Typed as AbstractCloneStarObject rather than CarryableObject, so it can hold any object
        /// of that base type.
        /// </summary>
        public List<AbstractCloneStarObject> objectsOnShip = new();
        public List<TreasureChest> chestsContainingObjective = new();

        /// <summary>
        /// Differs from wantedCount only by case. These are two distinct serialized fields, and
        /// this one is hidden from the inspector and starts at 0.
        /// </summary>
        [HideInInspector] public int WantedCount = 0;

        public override float UpdateInterval
        {
            // Fixed at 1 whatever the state of the instance.
            get { return 1f; }
        }

        public override void Run()
        {
        }
        
        public void ChestOpened()
        {
        }
        
        public void OnSpaceObjectAdded(GameSessionSector gameSessionSector, OrbitObject orbitObject)
        {
        }

        public void OnSpaceObjectRemoved(GameSessionSector gameSessionSector, OrbitObject orbitObject)
        {
        }

        public void CheckAndRegisterCarryable(CarryableObject carryable)
        {
        }


        //--------------------------------
        //  Class Methods 
        //--------------------------------
        public override void UpdateFeedback()
        {
        }

        public override void CheckCompletionState()
        {
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Produces an empty sequence, so markerRequiresScan has no visible effect here.
            yield break;
        }

        /// <summary>
        /// This enum defaults to an int backing, unlike the byte-backed enum of the same name in
        /// InsertCarryable. The two are separate types and need an explicit cast to convert between
        /// them.
        /// </summary>
        [System.Serializable]
        public enum CompletionCriteria
        {
            Any,
            Count,
            All
        }
    }
}
