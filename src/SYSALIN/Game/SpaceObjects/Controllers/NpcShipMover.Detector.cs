using System.Collections.Generic;
using SYSALIN.Objects;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShipMover
    {
        private NpcCarryableDetector _detector;

        /// <summary>
        /// The carryables this mover's ship has detected around it.
        /// </summary>
        public NpcCarryableDetector Detector => this._detector ??= new NpcCarryableDetector();
    }

    /// <summary>
    /// The carryable objects an NPC ship has detected, in the order they were found.
    /// </summary>
    public class NpcCarryableDetector
    {
        private readonly List<CarryableObject> _carryables = new List<CarryableObject>();

        /// <summary>The detected carryables, in detection order.</summary>
        public IReadOnlyList<CarryableObject> Carryables => this._carryables;

        /// <summary>How many carryables are detected.</summary>
        public int CarryablesCount => this._carryables.Count;
    }
}
