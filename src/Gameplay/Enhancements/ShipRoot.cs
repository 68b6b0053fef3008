using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Enhancements
{
    /// <summary>
    /// What a ship snapshot records.
    /// </summary>
    public static class SnapshotEvent
    {
        public enum ShipState
        {
            Enhancement
        }
    }

    /// <summary>
    /// The root of the ship the local player is on; it keeps a log of snapshots of the ship's
    /// state taken at notable events.
    /// </summary>
    public class ShipRoot : MonoBehaviour
    {
        /// <summary>
        /// The ship the local player is on; null off ship.
        /// </summary>
        public static ShipRoot Current { get; set; }

        public readonly List<(SnapshotEvent.ShipState state, float time)> StateLog = new List<(SnapshotEvent.ShipState, float)>();

        public void LogShipState(SnapshotEvent.ShipState state)
        {
            StateLog.Add((state, Time.time));
        }
    }
}
