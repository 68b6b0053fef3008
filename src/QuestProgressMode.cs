/// <summary>
/// How a session's quest is played: free, or one of the ranked modes.
/// </summary>
public enum QuestProgressMode
{
    FreePlay,
    RankedMenace,
    RankedWar,
    RankedConquest
}
