namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Where an action stands: not started, running, or finished.
    /// </summary>
    public enum ActionState
    {
        Idle,
        Doing,
        Done
    }
}
