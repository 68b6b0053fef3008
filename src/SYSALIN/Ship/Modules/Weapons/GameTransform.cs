using SYSALIN.Space;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// The transforms the game follows: the player's ship.
    /// </summary>
    public partial class GameTransform
    {
        public static GameTransform instance = new GameTransform();

        public SpaceCraft playerShip => PlayerControlledShip.Instance;
    }
}
