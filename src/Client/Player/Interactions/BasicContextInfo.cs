namespace Client.Player.Interactions
{
    /// <summary>
    /// Context info of the plain module stats: stat rows that show it follow the module's live
    /// values.
    /// </summary>
    [UnityEngine.CreateAssetMenu(menuName = "CG/ContextInfo/BasicContextInfo")]
    public class BasicContextInfo : ContextInfo
    {
    }
}
