namespace Gameplay.NPC.AI
{
    public partial class SummonInstanceData
    {
        /// <summary>
        /// The AI that called the summons.
        /// </summary>
        public NpcAI Caster;
    }
}
