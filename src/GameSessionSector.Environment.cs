using System.Collections.Generic;
using System.Linq;
using Gameplay.Atmosphere;

/// <summary>
/// The sector's surroundings: its atmosphere, its environment systems and its clone tubes.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// The sector's atmosphere, from its definition; empty values without one.
    /// </summary>
    public AtmosphereValues Atmosphere => Definition != null ? Definition.Atmosphere : default;

    public readonly SectorEnvironment environment = new SectorEnvironment();

    /// <summary>
    /// The clone tubes placed in the sector, inactive ones too.
    /// </summary>
    public List<CloneTube> cloneTubes =>
        PlacedSector != null ? PlacedSector.GetComponentsInChildren<CloneTube>(true).ToList() : new List<CloneTube>();
}
