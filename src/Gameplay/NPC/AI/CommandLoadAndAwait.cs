namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Order to get ready (loaded in) and then wait for the next order.
    /// </summary>
    [System.Serializable]
    public class CommandLoadAndAwait : BaseCommand
    {
    }
}
