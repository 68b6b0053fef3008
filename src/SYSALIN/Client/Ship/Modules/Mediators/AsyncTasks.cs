namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Flags read by the game's background work: run it slowly (while a transition plays) and
    /// close the game once it finishes.
    /// </summary>
    public static class AsyncTasks
    {
        public static bool SlowMode;

        public static bool CloseGame;
    }
}
