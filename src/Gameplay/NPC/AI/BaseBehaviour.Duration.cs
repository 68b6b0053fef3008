using UnityEngine;

namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The longest the behaviour may run once started, in seconds; 0 or less for no limit.
        /// </summary>
        public float MaxDuration;

        /// <summary>
        /// When the AI last switched to this behaviour (Time.time); below 0 before that.
        /// </summary>
        [System.NonSerialized]
        public float StartTime = -1f;

        /// <summary>
        /// The simulation agent of the AI that runs this behaviour.
        /// </summary>
        public NpcAI.SimulationAgent agent => ai != null ? ai.agent : null;

        /// <summary>
        /// True once the behaviour has run longer than MaxDuration since it started.
        /// </summary>
        public bool HasOutlivedDuration()
        {
            return MaxDuration > 0f && StartTime >= 0f && Time.time - StartTime >= MaxDuration;
        }
    }
}
