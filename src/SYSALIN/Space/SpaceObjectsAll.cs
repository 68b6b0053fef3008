using System.Collections.Generic;
using Opsive.Shared.Input;

namespace SYSALIN.Space
{
    /// <summary>
    /// The objects of the space scene that everyone looks up: the active players, the camera
    /// controller, the player's camera input and the god-mode switch.
    /// </summary>
    public class SpaceObjectsAll
    {
        public static SpaceObjectsAll Singleton = new SpaceObjectsAll();

        /// <summary>
        /// The input the camera follows for the player, null while no player drives it.
        /// </summary>
        public static PlayerInput PlayerCameraInput;

        public List<SYSALIN.Game.Player.Player> ActivePlayers = new List<SYSALIN.Game.Player.Player>();

        public SpaceCameraController CameraController = new SpaceCameraController();

        /// <summary>
        /// While on, players take no hit damage.
        /// </summary>
        public bool GodMode;
    }
}
