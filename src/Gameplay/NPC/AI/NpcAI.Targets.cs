using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC's targets, in a file of their own because they need the space objects.
    /// </summary>
    public partial class NpcAI
    {
        /// <summary>
        /// The object the NPC attacks; abilities clear it once it can no longer be damaged.
        /// </summary>
        [NonSerialized]
        public OrbitObject Target;

        public OrbitObject CurrentTarget => Target;

        /// <summary>
        /// What the NPC's current state lets it turn on.
        /// </summary>
        [Serializable]
        public class TargetingStateData
        {
            /// <summary>
            /// The archetype names the NPC may take aggro against.
            /// </summary>
            public System.Collections.Generic.List<string> CompatibleArchetypes = new System.Collections.Generic.List<string>();
        }

        public TargetingStateData activeStateData = new TargetingStateData();

        public OrbitObject CurrentTargetObject => Target;

        /// <summary>
        /// Offered an object that could be attacked; a listener answers whether it is a fit target.
        /// </summary>
        public event Func<OrbitObject, bool> OnTargetEngaged;

        /// <summary>
        /// Offered an object worth investigating.
        /// </summary>
        public event Action<OrbitObject> OnTargetInvestigating;
    }
}
