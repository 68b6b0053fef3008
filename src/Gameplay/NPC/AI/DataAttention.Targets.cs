using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class DataAttention
    {
        /// <summary>
        /// The object the NPC has chosen to attack; null while it has none.
        /// </summary>
        [System.NonSerialized]
        public OrbitObject target;

        /// <summary>
        /// The object the NPC means to look into (a damaged hazard-sector object); null while it has none.
        /// </summary>
        [System.NonSerialized]
        public OrbitObject investigateTarget;
    }
}
