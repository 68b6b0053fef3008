namespace SYSALIN.Game.Player
{
    public partial class NetworkedPlayer
    {
        /// <summary>
        /// The room property that marks a session hosted with a developer mode on.
        /// </summary>
        public const string RoomPropertyDevSetup = "devSetup";
    }
}
