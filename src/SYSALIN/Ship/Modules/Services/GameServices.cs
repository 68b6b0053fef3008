using SYSALIN.Game.Player;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Quick ways to the running game's objects.
    /// </summary>
    public static class GameServices
    {
        /// <summary>
        /// The local player, when there is one.
        /// </summary>
        public static bool TryGetCurrentPlayer(out Player player)
        {
            player = LocalPlayer.Instance;
            return player != null;
        }
    }
}
