namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// GameTimeManager.ActiveTime at which the AI's running timed ability was activated; timed
        /// abilities read their progress from it.
        /// </summary>
        [System.NonSerialized]
        public double GameTimeAbilityActivated;
    }
}
