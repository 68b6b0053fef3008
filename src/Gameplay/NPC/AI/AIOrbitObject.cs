using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A spacecraft driven by an NPC AI: it hands out its AI, the AI's behaviour and its
    /// transform.
    /// </summary>
    public partial class AIOrbitObject : SpaceCraft
    {
        public NpcAI ai => GetComponent<NpcAI>();

        public BehVoidJump behVoidJump = new BehVoidJump();

        public OrbitObject orbitObject => this;

        /// <summary>
        /// The AI that runs the unit's behaviours and commands.
        /// </summary>
        public NpcAI behaviour => ai;

        /// <summary>
        /// The unit's transform in the world (position, rotation).
        /// </summary>
        public new Transform world => transform;
    }
}
