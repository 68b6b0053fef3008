using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Tells the game when the inventory or the crafting screen opens or closes.
    /// </summary>
    public static class GameDirector
    {
        public static event Action<bool> OnInventoryOpenNotify;
        public static event Action<bool> OnCraftingOpenNotify;

        public static void NotifyInventoryOpen(bool isOpen)
        {
            OnInventoryOpenNotify?.Invoke(isOpen);
        }

        public static void NotifyCraftingOpen(bool isOpen)
        {
            OnCraftingOpenNotify?.Invoke(isOpen);
        }
    }
}
