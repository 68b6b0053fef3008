using Photon.Pun;

/// <summary>
/// The Photon application the game signs in to through PlayFab.
/// </summary>
public static class PhotonAuthenticationSettings
{
    public static string PhotonAppID => PhotonNetwork.PhotonServerSettings?.AppSettings?.AppIdRealtime;
}
