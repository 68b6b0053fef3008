using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The last signature the NPC picked up, which its spawn behaviour heads for; null while
        /// it has none.
        /// </summary>
        [System.NonSerialized]
        public OrbitObject currentSignature;
    }
}
