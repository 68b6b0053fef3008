namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The AI an instruction steers.
    /// </summary>
    public abstract partial class FlightInstruction
    {
        public NpcAI AI;

        public void Initialize(NpcAI ai)
        {
            AI = ai;
        }
    }
}
