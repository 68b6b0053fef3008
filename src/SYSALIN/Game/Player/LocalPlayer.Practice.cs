namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// True while the player is in practice; enhancement pings are blocked then.
        /// </summary>
        public bool IsInPractice { get; set; }
    }
}
