using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The jump as a route: its lanes, the leg being travelled, and the gate it passes through.
    /// </summary>
    public partial class VoidJumpInstanceData
    {
        public readonly List<TransitLane> Lanes = new List<TransitLane>();
        public int LegIndex;
        public int TransitGateId;

        /// <summary>
        /// The orbit object id of the jumper; -1 without one.
        /// </summary>
        public int JumperOrbitId => Jumper != null ? Jumper.Id : -1;

        public bool IsFirstLeg => LegIndex == 0;

        /// <summary>
        /// The lane of the leg being travelled; null outside the route's lanes.
        /// </summary>
        public TransitLane GetCurrentLane()
        {
            return LegIndex >= 0 && LegIndex < Lanes.Count ? Lanes[LegIndex] : null;
        }

        /// <summary>
        /// The system the jump leaves: its origin sector.
        /// </summary>
        public bool TryGetPreviousVoidSystem(out GameSessionSector system)
        {
            system = OriginSector;
            return system != null;
        }
    }
}
