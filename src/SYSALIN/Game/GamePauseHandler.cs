using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// Who holds the game paused; the game runs again once no one does.
    /// </summary>
    public static class GamePauseHandler
    {
        public static readonly HashSet<object> Pausers = new HashSet<object>();

        public static bool IsPaused => Pausers.Count > 0;

        public static void EndPause(object source)
        {
            Pausers.Remove(source);
        }
    }
}
