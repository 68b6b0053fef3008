using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The space of the active sector as the debug console walks it: one row per faction ship,
    /// each with the objects near it and the pilot entry that goes with each.
    /// </summary>
    public class ActiveSpaceManager
    {
        /// <summary>
        /// The manager of the active sector.
        /// </summary>
        public static ActiveSpaceManager SActive { get; set; } = new ActiveSpaceManager();

        /// <summary>
        /// The faction ships of the sector, as they were added.
        /// </summary>
        public readonly List<FactionShip> FactionShips = new List<FactionShip>();

        /// <summary>
        /// A faction ship's row: the objects near it, each with its pilot entry.
        /// </summary>
        public class FactionShip
        {
            public readonly List<(object, PilotEntry)> SpaceCraftsNear = new List<(object, PilotEntry)>();
        }

        /// <summary>
        /// Who flies a nearby object; Obj is an NPCPilot for NPC ships.
        /// </summary>
        public class PilotEntry
        {
            public object Obj;
        }
    }
}
