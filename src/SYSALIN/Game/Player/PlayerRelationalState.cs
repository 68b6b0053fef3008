namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Where a player stands relative to the game's objects.
    /// </summary>
    public abstract class PlayerRelationalState
    {
    }

    /// <summary>
    /// The player is with a ship: the one it plays on.
    /// </summary>
    public class PlayerRelationalShip : PlayerRelationalState
    {
        public readonly SYSALIN.Space.PlayerControlledShip Ship;

        public PlayerRelationalShip(SYSALIN.Space.PlayerControlledShip ship)
        {
            Ship = ship;
        }
    }
}
