namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Checks about an NPC's situation that its behaviours share.
    /// </summary>
    public partial class NpcAIUtilities
    {
        private readonly NpcAI _ai;

        public NpcAIUtilities(NpcAI ai)
        {
            _ai = ai;
        }

        /// <summary>
        /// True when nothing holds the NPC's jump back: it has no enemy to line up with at the end
        /// of the jump, so no angle towards one needs checking.
        /// </summary>
        public bool JumpConditionsViability()
        {
            return _ai == null || _ai.enemyToAttackEndOfJump == null;
        }
    }
}
