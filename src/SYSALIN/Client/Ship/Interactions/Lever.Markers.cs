namespace SYSALIN.Client.Ship.Interactions
{
    public partial class Lever
    {
        /// <summary>
        /// Whether the objective that waits on this lever shows its markers on it; set by the
        /// objective when it runs.
        /// </summary>
        public bool ShowMarkers;
    }
}
