using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The simulated world's fixed step and the state of its scene.
    /// </summary>
    public static class World
    {
        /// <summary>
        /// Seconds per simulation tick: the physics step.
        /// </summary>
        public const float TICK_RATE = 0.02f;

        /// <summary>
        /// The state of the running scene: its clock.
        /// </summary>
        public static readonly WorldSceneState SceneState = new WorldSceneState();

        /// <summary>
        /// The scene's clock, in whole seconds of game time, which the NPC behaviours count their
        /// waits with.
        /// </summary>
        public class WorldSceneState
        {
            public int Timestamp => Mathf.FloorToInt(Time.time);
        }
    }
}
