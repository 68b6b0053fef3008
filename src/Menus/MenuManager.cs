using System;
using System.Collections;

namespace SYSALIN.Client.Menus
{
    /// <summary>
    /// The menus' flow between the main menu and a save: the save slot loaded and whether the main
    /// menu is open, with notices of each change.
    /// </summary>
    public class MenuManager
    {
        public static MenuManager Instance { get; } = new MenuManager();

        /// <summary>
        /// The save slot last loaded; -1 before any.
        /// </summary>
        public int LoadedSaveSlot { get; private set; } = -1;

        public bool InMainMenu { get; private set; } = true;

        public event Action<int> SaveLoaded;

        public event Action ReturnedToMainMenu;

        /// <summary>
        /// Loads the save in <paramref name="slot"/> and leaves the main menu; done at once on this
        /// machine.
        /// </summary>
        public IEnumerator LoadSaveAndWait(int slot)
        {
            LoadedSaveSlot = slot;
            InMainMenu = false;
            SaveLoaded?.Invoke(slot);
            yield break;
        }

        public IEnumerator ReturnToMainMenu()
        {
            InMainMenu = true;
            ReturnedToMainMenu?.Invoke();
            yield break;
        }
    }
}
