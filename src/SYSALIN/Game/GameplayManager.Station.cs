namespace SYSALIN.Game
{
    public partial class GameplayManager
    {
        /// <summary>
        /// The station the local player mans.
        /// </summary>
        public StationType MyStation { get; set; }

        /// <summary>
        /// Set once the application has begun to quit.
        /// </summary>
        public static bool AppIsShuttingDown { get; private set; }

        public void OnApplicationQuit()
        {
            AppIsShuttingDown = true;
        }
    }
}
