using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActJumpToSector
    {
        /// <summary>
        /// The NPC's own object, which shows the ship while the craft carries its physics.
        /// </summary>
        public GameObject View => gameObject;
    }
}
