namespace Gameplay.Quests
{
    /// <summary>
    /// A sector a quest can start in: the first of the quest's sector sequence.
    /// </summary>
    public class SpawnSector : GameSessionSector
    {
    }
}
