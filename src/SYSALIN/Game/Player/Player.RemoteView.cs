namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// True while the player looks through a remote view (a station's camera) instead of
        /// the character.
        /// </summary>
        public bool InRemoteView { get; set; }
    }
}
