using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// Keeps which ships' pilots are set to stay still.
    /// </summary>
    public static class PilotController
    {
        /// <summary>
        /// The ships whose pilots are set still.
        /// </summary>
        public static readonly HashSet<SpaceCraft> StillShips = new HashSet<SpaceCraft>();

        public static void PilotSetStills(SpaceCraft ship, bool still)
        {
            if (ship == null)
            {
                return;
            }

            if (still)
            {
                StillShips.Add(ship);
            }
            else
            {
                StillShips.Remove(ship);
            }
        }
    }
}
