using SYSALIN.Space;

namespace Client
{
    public partial class Game
    {
        /// <summary>
        /// The local player's ship; null while there is none.
        /// </summary>
        public PlayerControlledShip playerShip => PlayerControlledShip.LocalPlayerShip;

        /// <summary>
        /// The gameplay settings of the game.
        /// </summary>
        [UnityEngine.SerializeField]
        public GameplayController GameplayController = new GameplayController();
    }
}
