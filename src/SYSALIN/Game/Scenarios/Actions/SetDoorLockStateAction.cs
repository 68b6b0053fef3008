/*
 * Locks or unlocks door collections held by the simulation's Environment, choosing them either by
 * the zone pair zoneA/zoneB or by a door type bit mask.
 */
using System;
using SYSALIN.Graphics;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class SetDoorLockStateAction : AbstractScenarioClassifierAction
    {
        [Serializable]
        public enum LockState: byte
        {
            Locked,
            Unlocked
        }

        [Serializable]
        public enum SelectionMode: byte
        {
            ByType,
            ByZones
        }
        [Serializable]
        [Flags]
        public enum DoorTypes
        {
            Normal = 1 << 0,
            Airlock = 1 << 1,
            /// <summary>
            /// All is Normal | Airlock, i.e. 3; the mask reaches the environment as an int.
            /// </summary>
            All = Normal | Airlock,
        }
        
        [SerializeField] public LockState lockState;
        [SerializeField] public SelectionMode selectionMode;
        [SerializeField] public DoorTypes doorTypes;
        [SerializeField] public PlayerShipZoneTrigger.ZoneType zoneA;
        [SerializeField] public PlayerShipZoneTrigger.ZoneType zoneB;
        
        public override void Invoke(Classifier.ClassifierContext context)
        {
            Environment environment = Simulation.Get<Environment>();
            // ByZones first looks up the collections for the two zones and then resolves doors
            // from them; any other mode uses the type mask.
            var doorCollection = selectionMode == SelectionMode.ByZones
                ? environment.GetDoorCollectionByZones(environment.GetDoorCollectionsForZones(zoneA, zoneB))
                : environment.GetDoorCollectionsByTypeFlag((int)doorTypes);

            // Only Locked and Unlocked act; any other byte value leaves the doors untouched.
            if (lockState == LockState.Locked)
                foreach (var collection in doorCollection)
                    collection.Lock();
            else if (lockState == LockState.Unlocked)
                foreach (var collection in doorCollection)
                    collection.Unlock();
        }
    }
}
