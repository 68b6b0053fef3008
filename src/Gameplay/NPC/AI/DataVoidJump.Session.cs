using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class DataVoidJump
    {
        /// <summary>
        /// Identifies the jump in the session.
        /// </summary>
        [System.NonSerialized]
        public ushort ID;

        /// <summary>
        /// The coordinates of the sector the jump leads to.
        /// </summary>
        [System.NonSerialized]
        public Vector3Int SectorCoords;

        /// <summary>
        /// The corners of the area ships come out in, local to the sector; null until known.
        /// </summary>
        [System.NonSerialized]
        public List<Vector3> LocalSpawnCorners;

        /// <summary>
        /// Where the last ship through this jump came out; null before any.
        /// </summary>
        [System.NonSerialized]
        public Vector3? prevSpawnLocation;

        public EVoidJumpType VoidJumpType;
    }
}
