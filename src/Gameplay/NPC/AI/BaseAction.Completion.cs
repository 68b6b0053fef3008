namespace Gameplay.NPC.AI
{
    public abstract partial class BaseAction
    {
        /// <summary>
        /// Whether the action has finished (IsDone, as behaviours ask it).
        /// </summary>
        public bool IsCompleted() => IsDone();
    }
}
