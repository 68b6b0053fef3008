using SYSALIN.Utils.SimpleFsm;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Makes the warp states of fly-by NPCs.
    /// </summary>
    public class FlyByWarpStateFactory
    {
        /// <summary>
        /// The state of leaving the system: entering it warps the ship out (its root goes
        /// inactive).
        /// </summary>
        public State CreateExitNpcState(Transform root)
        {
            return new State("Leaving", () =>
            {
                if (root != null)
                    root.gameObject.SetActive(false);
            }, null);
        }
    }
}
