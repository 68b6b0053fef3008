using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// A profile that lists the player's character controllers and which one is active.
    /// </summary>
    public class OpsiveProfileList
    {
        public readonly List<Component> PlayerControllers = new List<Component>();

        public int ActiveIndex;

        /// <summary>
        /// The active character controller, or null when the index is out of the list.
        /// </summary>
        public Component GetActivePlayerController()
        {
            return ActiveIndex >= 0 && ActiveIndex < PlayerControllers.Count ? PlayerControllers[ActiveIndex] : null;
        }
    }
}
