namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An order given to an NpcAI; the AI offers it to its behaviours in priority order and the first
    /// one that accepts it becomes active.
    /// </summary>
    [System.Serializable]
    public abstract partial class BaseCommand
    {
        /// <summary>
        /// Hands the command to the AI, which routes it to the first behaviour that takes it.
        /// </summary>
        public bool ExecuteOn(NpcAI ai)
        {
            return ai != null && ai.ExecuteCommand(this);
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
