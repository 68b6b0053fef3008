namespace SYSALIN
{
    /// <summary>
    /// The map's world as the debug tools see it: the sector the local ship is in.
    /// </summary>
    public static class MapWorldManager
    {
        public static GameSessionSector CurrentSector => GameSessionSector.ClientSector;
    }
}
