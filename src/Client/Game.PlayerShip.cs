using SYSALIN.Space;

namespace Client
{
    public partial class Game
    {
        /// <summary>
        /// The local player's ship; null while there is none.
        /// </summary>
        public PlayerControlledShip playerShip => PlayerControlledShip.LocalPlayerShip;
    }
}
