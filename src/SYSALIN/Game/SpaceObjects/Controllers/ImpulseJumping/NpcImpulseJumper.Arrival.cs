using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    public partial class NpcImpulseJumper
    {
        /// <summary>
        /// How far from the sector's centre a ship waiting on this jump's arrival is held.
        /// </summary>
        public float jumpSequenceDistanceThreshold;

        /// <summary>
        /// How far past the destination, away from the sector's centre, the jump breaks through.
        /// </summary>
        public float breakThroughThreshold;

        /// <summary>
        /// Where the current jump comes out: the next sector position of its state.
        /// </summary>
        public Vector3 jumpDestination => state.NextStateSectorPosition;
    }
}
