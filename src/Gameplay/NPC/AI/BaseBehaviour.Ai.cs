namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The AI that runs this behaviour (the same as ai).
        /// </summary>
        public NpcAI _ai => ai;
    }
}
