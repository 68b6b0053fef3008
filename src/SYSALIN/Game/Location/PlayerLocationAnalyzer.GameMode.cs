namespace SYSALIN.Game.Location
{
    public partial class PlayerLocationAnalyzer
    {
        /// <summary>
        /// The mode the local player is in now (dead, in space, at the helm...); null before the
        /// first is known.
        /// </summary>
        public PlayerGameMode CurrentLocation { get; set; }
    }
}
