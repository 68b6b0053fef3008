namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        /// <summary>
        /// True while the running game is quitting the application.
        /// </summary>
        public static bool IsShuttingDown => Current != null && Current.IsApplicationQuitting;
    }
}
