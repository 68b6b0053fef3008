/// <summary>
/// Keys shared between clients, such as the Photon player property that carries a player's Unity
/// cloud id.
/// </summary>
public static class CloneStarConstants
{
    public const string UNITY_CLOUD_ID = "unityCloudId";
}
