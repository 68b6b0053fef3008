namespace UI.ObjectMarker
{
    /// <summary>
    /// Following the local interaction mode.
    /// </summary>
    public partial class UrgencyMarkerProvider
    {
        /// <summary>
        /// A new interaction mode shows the marker again as the settings and the guide's state
        /// say.
        /// </summary>
        public void OnInteractionModeChanged()
        {
            if (_markerVe != null)
            {
                _markerVe.Toggle(_showUrgencyMarkers && _urgencyMarkerActive);
            }
        }
    }
}
