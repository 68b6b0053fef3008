using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The NPC's ship as orders anchor to it: the transform of the craft it flies.
        /// </summary>
        public Transform ShipAnchor => MyAgent;
    }
}
