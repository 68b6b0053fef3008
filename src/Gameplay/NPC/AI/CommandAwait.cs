namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Order to hold and wait for the next order, as summoned units do until their summoner sends
    /// them on.
    /// </summary>
    [System.Serializable]
    public class CommandAwait : BaseCommand
    {
    }
}
