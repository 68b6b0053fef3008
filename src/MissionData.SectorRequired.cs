using System;
using System.Collections.Generic;

public partial class MissionData
{
    /// <summary>
    /// The sectors the mission's jump must lead into, by who controls them.
    /// </summary>
    public SectorRequirement sectorRequired = new SectorRequirement();
}

/// <summary>
/// A mission's requirement on a sector: its filters name the control states (the faction that
/// holds the sector) a sector may be under.
/// </summary>
[Serializable]
public class SectorRequirement
{
    public List<SectorControlFilter> filters = new List<SectorControlFilter>();

    /// <summary>
    /// True when the sector is under the control state of one of the filters; with no filters
    /// any sector meets the requirement. No sector never does.
    /// </summary>
    public bool HasUnderControlState(GameSessionSector sector)
    {
        if (sector == null)
        {
            return false;
        }

        if (filters == null || filters.Count == 0)
        {
            return true;
        }

        return filters.Exists(filter => filter != null && filter.controlState == sector.controlState.Value);
    }
}

/// <summary>
/// One accepted control state of a <see cref="SectorRequirement"/>.
/// </summary>
[Serializable]
public class SectorControlFilter
{
    public FactionEnum controlState;
}
