using SYSALIN.Game.Player;

namespace SYSALIN.Game
{
    /// <summary>
    /// Finds the local player from anywhere.
    /// </summary>
    public static class LocalPlayerIndex
    {
        /// <summary>
        /// The local player; null before it has spawned.
        /// </summary>
        public static LocalPlayer Get()
        {
            return LocalPlayer.Instance;
        }
    }
}
