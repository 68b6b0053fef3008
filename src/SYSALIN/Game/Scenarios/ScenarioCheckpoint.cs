using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Conditions;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A stage of a scenario: the sectors it plays in and how its logic picks a sector locally.
    /// A checkpoint loaded into a scenario as dynamic content becomes its active one.
    /// </summary>
    public class ScenarioCheckpoint
    {
        public string Name;

        public SectorPropertyMode LocalSectorMode;

        public readonly List<GameSessionSector> Sectors = new List<GameSessionSector>();

        public bool ContainsGameSessionSector(GameSessionSector sector)
        {
            return sector != null && Sectors.Contains(sector);
        }

        public override string ToString() => Name ?? base.ToString();
    }
}
