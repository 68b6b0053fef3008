namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The local objects behind this client's networked character.
    /// </summary>
    public class NetworkCharacterLocalReferences
    {
        /// <summary>
        /// The local player, or null before it exists.
        /// </summary>
        public SYSALIN.Game.Player.Player player => SYSALIN.Game.Player.LocalPlayer.Instance;
    }
}
