using System.Collections.Generic;

/// <summary>
/// A sector's missions, by name; each name may hold several.
/// </summary>
public class SectorMissions
{
    private readonly Dictionary<string, List<SectionMission>> byName = new Dictionary<string, List<SectionMission>>();

    /// <summary>
    /// The missions of that name, made empty the first time they are asked for.
    /// </summary>
    public List<SectionMission> this[string name]
    {
        get
        {
            if (!byName.TryGetValue(name, out List<SectionMission> missions))
            {
                missions = new List<SectionMission>();
                byName[name] = missions;
                Values.Add(missions);
            }
            return missions;
        }
    }

    /// <summary>
    /// Every name's missions, in the order the names were first used.
    /// </summary>
    public readonly List<List<SectionMission>> Values = new List<List<SectionMission>>();
}

/// <summary>
/// The missions of each kind of sector, one mission a name.
/// </summary>
public class SectorTypeMissions
{
    private readonly Dictionary<GameSessionSector, Dictionary<string, SectionMission>> bySector = new Dictionary<GameSessionSector, Dictionary<string, SectionMission>>();

    /// <summary>
    /// The sector's missions by name, made empty the first time they are asked for.
    /// </summary>
    public Dictionary<string, SectionMission> MultiValueWithKey(GameSessionSector sector)
    {
        if (!bySector.TryGetValue(sector, out Dictionary<string, SectionMission> missions))
        {
            missions = new Dictionary<string, SectionMission>();
            bySector[sector] = missions;
        }
        return missions;
    }
}

/// <summary>
/// A quest section's data: its sectors by index, each sector's missions, and the sector the
/// section is at.
/// </summary>
public class GameSessionSectionData
{
    public readonly TwoWayDictionary<int, GameSessionSector> SectorDataBySector = new TwoWayDictionary<int, GameSessionSector>();

    public readonly Dictionary<GameSessionSector, SectorMissions> MissionsBySector = new Dictionary<GameSessionSector, SectorMissions>();

    public SectorTypeMissions MissionsBySectorType = new SectorTypeMissions();

    public GameSessionSector currentSpaceSector;
}

/// <summary>
/// The data of an endless quest's section.
/// </summary>
public class EndlessQuestSectionData : GameSessionSectionData
{
}
