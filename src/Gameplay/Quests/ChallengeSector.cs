namespace Gameplay.Quests
{
    /// <summary>
    /// The sector that holds a quest's challenge, apart from its sector sequence.
    /// </summary>
    public class ChallengeSector : GameSessionSector
    {
    }
}
