namespace UI.ObjectMarker
{
    public partial class ObjectMarkerData
    {
        /// <summary>
        /// Name of the sector the marked object is in; the quest marker provider keeps only the
        /// markers of its active sector (null matches null).
        /// </summary>
        public string Sector;

        /// <summary>
        /// Set on a test marker; a mission gives it the Test affiliation.
        /// </summary>
        public bool isTest;
    }
}
