/// <summary>
/// A fixed sector of a quest section, with the name of the mission that explores it.
/// </summary>
public class StaticSectorSection : GameSessionSector
{
    public string ExploreMissionName = "EXPLORE_SECTOR";
}
