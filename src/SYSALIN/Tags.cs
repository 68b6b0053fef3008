namespace SYSALIN
{
    /// <summary>
    /// The engine tags that the game's objects carry, for CompareTag.
    /// </summary>
    public static class Tags
    {
        public const string Player = "Player";
    }
}
