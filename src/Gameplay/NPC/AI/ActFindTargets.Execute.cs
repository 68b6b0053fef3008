namespace Gameplay.NPC.AI
{
    public partial class ActFindTargets
    {
        /// <summary>
        /// Runs a fresh search for the AI now; Targets holds what it found.
        /// </summary>
        public void ExecuteAction(NpcAI ai)
        {
            Activate(ai);
            Tick();
        }
    }
}
