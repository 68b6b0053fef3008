namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Whether this is the player controlled on this client.
        /// </summary>
        public bool IsLocalPlayer => LocalPlayer.Instance != null && ReferenceEquals(LocalPlayer.Instance, this);
    }
}
