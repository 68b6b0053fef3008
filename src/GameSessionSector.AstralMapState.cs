using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameSessionSector as the astral map shows it: its name and id, what the map has shown of it,
/// and the gameplay components that give it its context.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// What the astral map has shown of a sector.
    /// </summary>
    public class AstralMapState
    {
        public bool seen;
        public bool infinite;
    }

    /// <summary>
    /// A gameplay component that gives the sector its context (a station, a system).
    /// </summary>
    public class SectorContext
    {
        public Component gameplay_component;
    }

    public readonly AstralMapState ad_map = new AstralMapState();

    public readonly List<SectorContext> contexts = new List<SectorContext>();

    public string displayName => SectorName;

    public int sectorID => SectorIndex;

    /// <summary>
    /// True for a sector that is always open to the route: its system's exit sector.
    /// </summary>
    public bool alwaysAvailable => Definition != null && Definition.ParentSolarSystem != null && Definition.ParentSolarSystem.ExitSector == Definition;

    /// <summary>
    /// A sector tests true when it is set.
    /// </summary>
    public static implicit operator bool(GameSessionSector sector) => sector != null;
}
