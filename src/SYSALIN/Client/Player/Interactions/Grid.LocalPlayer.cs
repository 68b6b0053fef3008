namespace SYSALIN.Client.Player.Interactions
{
    public static partial class Grid
    {
        /// <summary>
        /// The player on this client, who builds on the grid.
        /// </summary>
        public static SYSALIN.Game.Player.LocalPlayer LocalPlayer => SYSALIN.Game.Player.LocalPlayer.Instance;
    }
}
