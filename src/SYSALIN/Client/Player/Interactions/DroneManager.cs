namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The local player's drone, if they have one: its inventory is set while the drone is out.
    /// </summary>
    public class DroneManager
    {
        public static DroneManager Instance { get; } = new DroneManager();

        public DroneInventory Inventory { get; set; }

        public bool TryGetDroneInventory(out DroneInventory inventory)
        {
            inventory = Inventory;
            return inventory != null;
        }
    }
}
