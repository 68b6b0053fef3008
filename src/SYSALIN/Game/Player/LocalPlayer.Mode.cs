using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The local player's interaction modes, as the markers read them (Player.Mode is where
        /// a player is); None while no mode is active.
        /// </summary>
        public new InteractionMode Mode => InteractionState != null ? InteractionState.ActiveModes : InteractionMode.None;
    }
}
