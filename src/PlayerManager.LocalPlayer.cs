namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        /// <summary>
        /// The game's one player manager.
        /// </summary>
        public static PlayerManager instance { get; } = new PlayerManager();

        /// <summary>
        /// What this client keeps of its own player.
        /// </summary>
        public readonly LocalPlayerRecord localPlayer = new LocalPlayerRecord();

        /// <summary>
        /// The local player as the manager holds it.
        /// </summary>
        public partial class LocalPlayerRecord
        {
            public readonly PlayerBehaviour behaviour = new PlayerBehaviour();
        }

        /// <summary>
        /// The local player's belongings.
        /// </summary>
        public partial class PlayerBehaviour
        {
            public readonly ShipInventory shipInventory = new ShipInventory();
        }
    }
}
