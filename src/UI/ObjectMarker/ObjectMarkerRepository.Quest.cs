namespace UI.ObjectMarker
{
    /// <summary>
    /// Markers of objects tagged as quest objects are shown as elite quest markers.
    /// </summary>
    public partial class ObjectMarkerRepository
    {
        public void SetupMarkerForQuest(ObjectMarkerData marker)
        {
            marker.MarkerType = ObjectMarkerData.EMarkerType.Quest;
            marker.Affiliation = ObjectMarkerData.EAffiliation.Quest;
            marker.MarkerModifiers |= ObjectMarkerData.EMarkerModifiers.Elite;
        }
    }
}
