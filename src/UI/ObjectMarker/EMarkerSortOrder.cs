/*
 * Marker sort ranks, from Default at 0 to Urgency at 30.
 */
namespace UI.ObjectMarker
{
    public enum EMarkerSortOrder
    {
        Default        = 0,
        Highlighted    = 1,
        SpecialMarkers = 10,
        NPCAbility     = 20,
        Urgency        = 30
    }
}
