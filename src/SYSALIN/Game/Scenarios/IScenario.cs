using System.Collections.Generic;
using SYSALIN.Game.Missions;

namespace SYSALIN.Game.Scenarios
{
    public interface IScenario
    {
        List<Mission> Missions { get; }
        List<GameSessionSector> Sectors { get; }
        /// <summary>
        /// The sector used when off-world. It can be reassigned.
        /// </summary>
        GameSessionSector OffWorldSector { get; set; }
    }
}
