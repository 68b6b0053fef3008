namespace Code.Gameplay
{
    /// <summary>
    /// Sector as a player joining it sees it.
    /// </summary>
    public partial class Sector
    {
        /// <summary>
        /// True when the sector's landscape shows from the moment a player joins.
        /// </summary>
        public bool ShowLandscapeDefaultOnJoin;
    }
}
