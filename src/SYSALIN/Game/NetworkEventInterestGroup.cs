namespace SYSALIN.Game
{
    /// <summary>
    /// Photon interest groups the game's events go to.
    /// </summary>
    public enum NetworkEventInterestGroup : byte
    {
        Global = 0,
        Ship = 1,
        Sector = 2,
    }
}
