using UnityEngine;

namespace SYSALIN.Game.ImpulseJumping
{
    public partial class NpcImpulseManager
    {
        /// <summary>
        /// The number of fixed steps the scene has run.
        /// </summary>
        public int sceneRouteRunnerFixedTimestep => Time.fixedDeltaTime > 0f ? Mathf.FloorToInt(Time.fixedTime / Time.fixedDeltaTime) : 0;
    }
}
