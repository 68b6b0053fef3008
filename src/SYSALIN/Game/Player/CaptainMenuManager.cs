/*
 * Keeps one shared open-or-closed flag for the captain's menu, reached through a lazily created
 * instance.
 */
namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The captain's menu: open or closed.
    /// </summary>
    public class CaptainMenuManager
    {
        public static CaptainMenuManager _instance;

        /// <summary>
        /// Created on first read unless _instance was assigned first.
        /// </summary>
        public static CaptainMenuManager I => _instance ??= new CaptainMenuManager();

        public bool IsOpen;

        public void OpenCaptainMenu()
        {
            IsOpen = true;
        }

        public void CloseCaptainMenu()
        {
            IsOpen = false;
        }
    }
}
