using System.Collections.Generic;

namespace Gameplay.Enviroment
{
    /// <summary>
    /// The station the crew is visiting: its outpost's upgrade levels, and whether stat rows show
    /// their modifier lists during the visit.
    /// </summary>
    public class StationVisit
    {
        /// <summary>
        /// One upgrade level of an outpost: the penalty (percent) on buffs and the seconds its
        /// processing takes.
        /// </summary>
        public class UpgradeLevel
        {
            public int buffPenalty;
            public float processingTime;
        }

        public class UpgradeInfo
        {
            public readonly List<UpgradeLevel> levels = new List<UpgradeLevel>();
        }

        public class Outpost
        {
            public readonly UpgradeInfo upgradeInfo = new UpgradeInfo();
        }

        public class Station
        {
            public readonly Outpost outpost = new Outpost();
        }

        public static StationVisit Instance { get; } = new StationVisit();

        /// <summary>
        /// The visited station.
        /// </summary>
        public static Station station = new Station();

        /// <summary>
        /// Whether stat rows show their modifier lists.
        /// </summary>
        public bool ShowStatesJson = true;
    }
}
