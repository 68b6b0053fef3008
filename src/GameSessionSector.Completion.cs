using System.Collections.Generic;

public partial class GameSessionSector
{
    /// <summary>
    /// How the sector's missions ended, as the tally lists them.
    /// </summary>
    public readonly List<SectorCompletionInfo> CompletionInfo = new List<SectorCompletionInfo>();

    /// <summary>
    /// The sector's name in the player's language.
    /// </summary>
    public string RoomTitleLocalized => SectorName.Localize();
}
