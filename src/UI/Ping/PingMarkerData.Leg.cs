namespace UI.Ping
{
    public partial class PingMarkerData
    {
        /// <summary>
        /// The state the leg of this ping's marker starts in.
        /// </summary>
        public MarkerState legState = MarkerState.Active;
    }
}
