namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A node of a spawner profile's decision tree: a decision that leads on to other nodes, or a
    /// unit entry at its end.
    /// </summary>
    public interface INode
    {
    }
}
