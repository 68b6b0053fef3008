using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's camera, switching between third and first person; it follows the gravity of the platform the player stands on.
    /// </summary>
    public class ThirdPersonFirstPersonCamera : MonoBehaviour
    {
        public bool GravityEnabled { get; private set; }

        /// <summary>
        /// Makes the camera take up the gravity of the player's platform again.
        /// </summary>
        public void EnableGravity()
        {
            GravityEnabled = true;
        }
    }
}
