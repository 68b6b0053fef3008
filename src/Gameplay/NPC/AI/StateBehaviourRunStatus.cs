namespace Gameplay.NPC.AI
{
    /// <summary>
    /// What came of a step the AI tried: done, still going, or not possible.
    /// </summary>
    public enum StateBehaviourRunStatus
    {
        Success,
        Running,
        Failure
    }
}
