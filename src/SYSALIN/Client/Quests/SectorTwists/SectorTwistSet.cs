using System.Collections.Generic;
using SYSALIN.Client.Quests.SectorTwists;

namespace SYSALIN.Client
{
    /// <summary>
    /// The twists added to one sector.
    /// </summary>
    public class SectorTwistSet
    {
        public readonly List<SectorTwist> Twists = new List<SectorTwist>();

        /// <summary>
        /// Adds the twist to the sector; enable also registers it with the twist manager, which
        /// starts its effects.
        /// </summary>
        public void AddTwist(SectorTwist twist, bool enable)
        {
            if (twist == null || Twists.Contains(twist))
            {
                return;
            }

            Twists.Add(twist);
            if (enable && SectorTwistManager.Instance != null)
            {
                SectorTwistManager.Instance.AddSectorTwist(twist);
            }
        }

        /// <summary>
        /// Removes every twist from the sector and from the twist manager.
        /// </summary>
        public void ClearTwists()
        {
            foreach (var twist in Twists)
            {
                if (SectorTwistManager.Instance != null)
                {
                    SectorTwistManager.Instance.RemoveSectorTwist(twist);
                }
            }

            Twists.Clear();
        }
    }

    /// <summary>
    /// A sector and the twists on it.
    /// </summary>
    public class EnvironmentSector
    {
        public SectorTwistSet Twist { get; } = new SectorTwistSet();
    }

    /// <summary>
    /// The environment a cell lies in, and its sector.
    /// </summary>
    public class CellEnvironment
    {
        public EnvironmentSector Sector { get; set; } = new EnvironmentSector();
    }
}
