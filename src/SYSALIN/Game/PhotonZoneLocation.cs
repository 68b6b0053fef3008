namespace SYSALIN.Game
{
    /// <summary>
    /// The places a player can be in, as the Photon zone handler tracks them.
    /// </summary>
    public enum PhotonZoneLocation
    {
        PLAYERSHIP
    }
}
