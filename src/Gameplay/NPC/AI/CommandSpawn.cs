namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Order given to a unit as it is spawned.
    /// </summary>
    [System.Serializable]
    public class CommandSpawn : BaseCommand
    {
    }
}
