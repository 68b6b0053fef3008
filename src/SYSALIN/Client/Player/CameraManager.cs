using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A player's ship camera: keeps the thruster effect that drives the camera's booster view
    /// and whether that booster view must be set up again.
    /// </summary>
    public class CameraManager : MonoBehaviour
    {
        /// <summary>
        /// The thruster effect the camera's booster view follows; the first thruster to start
        /// claims it.
        /// </summary>
        public VFX.ThrusterEffectBase boosterVituxThruster;

        /// <summary>
        /// True once the booster view has been (re)assigned and may be taken over by a booster
        /// engine's thruster.
        /// </summary>
        public bool boosterReInitura;
    }
}
