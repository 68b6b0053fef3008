using Gameplay.NPC.AI;

namespace SYSALIN.Game.SpaceObjects.Controllers.ReinforcementCalling
{
    public partial class NpcReinforcementCaller
    {
        /// <summary>
        /// The AI of the NPC that calls: on its craft, else on this object or above it.
        /// </summary>
        public NpcAI Npc
        {
            get
            {
                NpcAI ai = OrbitObject != null ? OrbitObject.GetComponentInChildren<NpcAI>() : null;
                return ai != null ? ai : GetComponentInParent<NpcAI>();
            }
        }
    }
}
