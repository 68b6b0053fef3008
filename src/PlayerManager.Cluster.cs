namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        public partial class LocalPlayerRecord
        {
            private PlayerClusterManager _manager;

            /// <summary>
            /// The local player's managers; its ship inventory is the one behaviour holds.
            /// </summary>
            public PlayerClusterManager manager =>
                _manager ??= new PlayerClusterManager { ShipInventory = behaviour.shipInventory };
        }
    }
}
