using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Finds the orbit objects the NPCs aim at by the network id they are sent under.
    /// </summary>
    public class TargetManager
    {
        public static TargetManager Instance { get; } = new TargetManager();

        /// <summary>
        /// The orbit object whose view has the id; false when none has.
        /// </summary>
        public bool TryGetSpaceTarget(int networkId, out OrbitObject target)
        {
            target = OrbitObject.GetOrbitObject(networkId);
            return target != null;
        }

        /// <summary>
        /// The same lookup for an id that came from another client.
        /// </summary>
        public bool TryGetSpaceTargetRemote(int networkId, out OrbitObject target)
        {
            return TryGetSpaceTarget(networkId, out target);
        }
    }
}
