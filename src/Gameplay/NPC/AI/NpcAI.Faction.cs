namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The faction of the unit this AI drives; None while it drives none.
        /// </summary>
        public AIUtilityUnitFaction faction => OrbitObject != null ? (AIUtilityUnitFaction)OrbitObject.faction : AIUtilityUnitFaction.None;
    }
}
