namespace Client.Player.Interactions
{
    /// <summary>
    /// Context info of a supplied station at one of its upgrade levels.
    /// </summary>
    [UnityEngine.CreateAssetMenu(menuName = "CG/ContextInfo/SuppliedStationContextInfo")]
    public class SuppliedStationContextInfo : ContextInfo
    {
        /// <summary>
        /// The upgrade level (index into the station's upgrade levels) the info describes.
        /// </summary>
        public int level;
    }
}
