/*
 * Defines a serializable mission step about placing carryable objects into sockets. Inspector
 * fields pick the carryable and carrier references, a socket index, a completion mode and a wanted
 * count, and switch the various markers on or off. Runtime lists hold target carryables, target
 * sockets, placed carryables and chests. Each marker and transform query yields an empty sequence.
 * Both register checks return true for any object.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Server.Game.Loot;
using SYSALIN.Space;
using Gameplay.Carryables;
using UnityEngine;
using Gameplay;
using System.Resources;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    ///     Insert objects into the correct sockets (reliquary).
    /// </summary>
    [System.Serializable]
    public class InsertCarryable : MissionBehaviour
    {
        [UnityEngine.SerializeField] public CsObjectReference carryableTarget;
        [UnityEngine.SerializeField] public CsObjectReference carrierTarget;
        [UnityEngine.SerializeField] public int socketIndex;
        [UnityEngine.SerializeField] public CompletionCriteria completionCriteria;
        [UnityEngine.SerializeField] public int wantedCount;
        [UnityEngine.SerializeField] public bool markCarryables;
        [UnityEngine.SerializeField] public bool markHeldBySocket;
        [UnityEngine.SerializeField] public bool markHeldByPlayer;
        [UnityEngine.SerializeField] public bool markerRequiresScan;
        [UnityEngine.SerializeField] public bool markCarriers;
        [UnityEngine.SerializeField] public bool dynamicMarkers;
        [UnityEngine.SerializeField] public bool markSingleCarrier;

        /// <summary>
        /// Initialised inline so a freshly built instance starts with an empty list rather than
        /// null.
        /// </summary>
        public List<CarryableObject> targetCarryables = new();
        /// <summary>
        /// Unity's default serializer skips interface-typed fields, so this list is not saved with
        /// the asset and exists only at runtime.
        /// </summary>
        public List<ICarrier> targetSockets = new();

        /// <summary>
        /// This list is separate from the CorrectlyPlacedCarryables integer below, and nothing
        /// shown ties the two together.
        /// </summary>
        public List<CarryableObject> correctlyPlacedCarryables = new();

        public List<TreasureChest> chestsContainingObjective = new();

        /// <summary>
        /// The field is public, so Unity still serializes it. HideInInspector only keeps it out of
        /// the inspector. It starts at 0.
        /// </summary>
        [HideInInspector] public int CorrectlyPlacedCarryables = 0;

        public override void Run()
        {
        }

        public void OnSpaceObjectSpawned(IOrbitObject orbitObject, GameSessionSector sector)
        {

        }

        public void OnSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
        {

        }

        public void OnCarryableDropped(ICarrier carrier, CarryableObject carryable)
        {
        }

        public void OnCarryablePickUp(ICarrier carrier, CarryableObject carryable)
        {
        }

        public void OnOrbitObjectScanned(OrbitObject orbitObject)
        {
        }

        public override void UpdateFeedback()
        {
        }


        public override void CheckCompletionState()
        {
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // Yields nothing, so no marker transforms are produced.
            yield break;
        }

        public IEnumerable<Transform> CarrierTransforms()
        {
            // Yields an empty sequence of carrier transforms.
            yield break;
        }

        public IEnumerable<Transform> CarryableTransforms()
        {
            // Yields an empty sequence of carryable transforms.
            yield break;
        }

        public bool CheckCarryableAndRegister(AbstractCloneStarObject cloneStarObject)
        {
            // Returns true whatever object is passed, including null, and touches none of the
            // lists.
            return true;
        }

        public void ChestOpened()
        {
        }

        public bool CheckCarrierAndRegisterSockets(AbstractCloneStarObject potentialCarrier)
        {
            // Likewise returns true for any input without changing targetSockets.
            return true;
        }

        /// <summary>
        /// Backed by byte, so Any is 0, Count is 1 and All is 2 by declaration order. Reordering or
        /// inserting members would change what saved data means.
        /// </summary>
        [System.Serializable]
        public enum CompletionCriteria : byte
        {
            Any,
            Count,
            All
        }
    }
}
