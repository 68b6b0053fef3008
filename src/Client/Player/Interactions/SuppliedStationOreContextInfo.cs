namespace Client.Player.Interactions
{
    /// <summary>
    /// Context info of the ore a supplied station delivers.
    /// </summary>
    [UnityEngine.CreateAssetMenu(menuName = "CG/ContextInfo/SuppliedStationOreContextInfo")]
    public class SuppliedStationOreContextInfo : ContextInfo
    {
    }
}
