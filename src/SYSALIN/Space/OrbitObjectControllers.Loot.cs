using Gameplay.Loot;

namespace SYSALIN.Space
{
    /// <summary>
    /// The loot side of an orbit object's controllers.
    /// </summary>
    public partial class OrbitObjectControllers
    {
        /// <summary>
        /// The object's NPC loot behaviour; null when it has none.
        /// </summary>
        public NPCBehavior NpcBehavior => _owner.GetComponent<NPCBehavior>();
    }
}
