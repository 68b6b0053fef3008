namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_PlayerIncomingDamage
    {
        /// <summary>
        /// The player on this client, whose damage the HUD shows.
        /// </summary>
        public SYSALIN.Game.Player.Player player => SYSALIN.Game.Player.LocalPlayer.Instance;
    }
}
