using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The character this client controls: the local player itself.
        /// </summary>
        public static LocalPlayer LocalAvatar => Instance;

        /// <summary>
        /// Whether the player is at the helm, flying the ship.
        /// </summary>
        public bool IsPilotting()
        {
            return InteractionState != null && (InteractionState.ActiveModes & InteractionMode.ControllingShip) != 0;
        }

        /// <summary>
        /// Whether the player is manning a turret.
        /// </summary>
        public bool IsOperatingACannon()
        {
            return InteractionState != null && (InteractionState.ActiveModes & InteractionMode.ControllingTurret) != 0;
        }
    }
}
