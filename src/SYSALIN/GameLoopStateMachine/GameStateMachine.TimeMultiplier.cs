using UnityEngine;

namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameStateMachine
    {
        /// <summary>
        /// The game loop hands the engine's time scale on as the game's time multiplier each
        /// frame; its listeners hear only a change.
        /// </summary>
        public void LateUpdate()
        {
            GameLoopManager.GameInformation.TimeMultiplier = Time.timeScale;
        }
    }
}
