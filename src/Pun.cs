using Photon.Pun;

/// <summary>
/// Connection figures of the Photon (PUN) client.
/// </summary>
public static class Pun
{
    /// <summary>The round-trip time to the server, in milliseconds.</summary>
    public static int RTTInMilliSeconds => PhotonNetwork.GetPing();
}
