using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The managers that belong to one signed-in player: interactions, ship and loadout
    /// inventories and the command manager; raises OnLogout when the player signs out.
    /// </summary>
    public class PlayerClusterManager
    {
        public readonly PlayerInteractions PlayerInteractions = new PlayerInteractions();

        public ShipInventory ShipInventory = new ShipInventory();

        public readonly LoadoutInventory LoadoutInventory = new LoadoutInventory();

        public readonly CommandManager commandManager = new CommandManager();

        public event Action OnLogout;

        public bool LoggedOut { get; private set; }

        public void Logout()
        {
            LoggedOut = true;
            OnLogout?.Invoke();
        }
    }
}
