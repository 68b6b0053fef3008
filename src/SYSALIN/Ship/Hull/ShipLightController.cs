using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// The lighting of the crew's ship: the state its lights are in, and the doors whose lights
    /// follow it.
    /// </summary>
    public class ShipLightController : MonoBehaviour
    {
        public enum LightingState
        {
            Normal,
            Emergency,
            RedJumpState
        }

        public LightingState lightingState = LightingState.Normal;

        public readonly List<AbstractDoor> ConnectedDoors = new List<AbstractDoor>();

        /// <summary>
        /// Adds doors whose lights follow the ship's, each once.
        /// </summary>
        public void AddConnectedDoors(IEnumerable<AbstractDoor> doors)
        {
            if (doors == null) return;
            foreach (var door in doors)
            {
                if (door != null && !ConnectedDoors.Contains(door))
                {
                    ConnectedDoors.Add(door);
                }
            }
        }
    }
}
