namespace Gameplay.NPC.AI
{
    /// <summary>
    /// How a measured value must stand to a threshold for a condition to pass.
    /// </summary>
    public enum Relation
    {
        LessThan,
        LessOrEqual,
        Equal,
        GreaterOrEqual,
        GreaterThan,
    }
}
