namespace SYSALIN.Game
{
    /// <summary>
    /// The realities of the game; RealityMountain is the one the players stand in.
    /// </summary>
    public static class RealityManager
    {
        public static Reality RealityMountain = new Reality();
    }
}
