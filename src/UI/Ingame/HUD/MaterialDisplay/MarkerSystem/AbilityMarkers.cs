using UI.ObjectMarker;

namespace UI.Ingame.HUD.MaterialDisplay.MarkerSystem
{
    /// <summary>
    /// The ability markers of the HUD: AffiliatedData is the marker the running ability is tied
    /// to, which stays shown even while hidden or stealthed.
    /// </summary>
    public class AbilityMarkers
    {
        public static readonly AbilityMarkers Instance = new AbilityMarkers();

        public ObjectMarkerData AffiliatedData;
    }
}
