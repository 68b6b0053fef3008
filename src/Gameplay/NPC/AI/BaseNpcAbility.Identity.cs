using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public abstract partial class BaseNpcAbility
    {
        /// <summary>
        /// The network identity of the NPC that has this ability; null without an orbit object.
        /// </summary>
        public OrbitObject.ObjectIdentity identity => OrbitObject != null ? OrbitObject.Identity : null;
    }
}
