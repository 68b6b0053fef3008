using SYSALIN.Game.Player;

namespace SYSALIN
{
    /// <summary>
    /// Shortcuts to the local player's settings and state.
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// The settings manager once the settings have loaded; null before.
        /// </summary>
        public static SettingsManager GetPlayerSettingsManager()
        {
            return SettingsManager.IsRunning ? SettingsManager.Instance : null;
        }

        /// <summary>
        /// Whether the local player is alive; Dead also while there is no local player.
        /// </summary>
        public static PlayerManager.PlayerState GetPlayerState()
        {
            var player = LocalPlayer.Instance;
            return player != null && player.IsAlive ? PlayerManager.PlayerState.Alive : PlayerManager.PlayerState.Dead;
        }
    }
}
