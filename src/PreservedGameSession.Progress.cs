using System.Collections.Generic;

/// <summary>
/// PreservedGameSession as a running session writes it: the quest asset, its seed, the quest's
/// progress, the sector in play and the sectors already cleared, in key order.
/// </summary>
public partial class PreservedGameSession
{
    public string assetRef;

    public int Seed;

    public PreservedQuest CurrentQuestData;

    public int currentSector;

    public List<int> completedSectors = new List<int>();
}
