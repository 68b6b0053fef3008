using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The targets and places a command is about, in a file of its own because they need the
    /// space objects.
    /// </summary>
    public abstract partial class BaseCommand
    {
        /// <summary>
        /// What the order is about, as the behaviours read it.
        /// </summary>
        public class CommandData
        {
            public OrbitObject target;
            public OrbitObject secondaryTarget;
            public OrbitObject endDestination;
            public Vector3? targetPosition;
            public Vector3Int? SectorCoords;
            public object Task;
        }

        [System.NonSerialized]
        public CommandData data = new CommandData();
    }
}
