
namespace SYSALIN
{
    /// <summary>
    /// Finds and opens the pages of the scene's debug menu by their place in its page list.
    /// </summary>
    public class DebugService
    {
        public static DebugService Get { get; } = new DebugService();

        /// <summary>
        /// The place of the first page of type T in the debug menu's list; -1 when the menu is
        /// missing or has no such page.
        /// </summary>
        public int GetMenuIndex<T>() where T : IDebug
        {
            var menu = UnityEngine.Object.FindObjectOfType<DebugMenu>();
            if (menu == null || menu._debugMenus == null)
            {
                return -1;
            }

            for (int i = 0; i < menu._debugMenus.Length; i++)
            {
                if (menu._debugMenus[i] is T)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Shows the debug menu with the page at the index selected; does nothing for an index
        /// outside the page list.
        /// </summary>
        public static void ShowMenuUI(int index)
        {
            var menu = UnityEngine.Object.FindObjectOfType<DebugMenu>();
            if (menu == null || menu._debugMenus == null || index < 0 || index >= menu._debugMenus.Length)
            {
                return;
            }

            menu._currentSelectedMenu = menu._debugMenus[index];
            DebugMenu.IsDebugMenuVisible = true;
        }
    }
}
