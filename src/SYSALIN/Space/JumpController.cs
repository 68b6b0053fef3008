using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Where a craft means to jump to.
    /// </summary>
    public class JumpController
    {
        public JumpDestination IntendedDestination;
    }

    /// <summary>
    /// A place to jump to: a sector (by its id) and a position in it.
    /// </summary>
    public struct JumpDestination
    {
        public int SectorId;
        public Vector3 Position;

        /// <summary>
        /// The same place in the sector with that id.
        /// </summary>
        public JumpDestination SetSector(int sectorId)
        {
            JumpDestination destination = this;
            destination.SectorId = sectorId;
            return destination;
        }
    }
}
