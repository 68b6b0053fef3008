using SYSALIN.Ship.Object;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player is a lifeform: Player.cs holds its ILifeform members (Parameters, State).
    /// </summary>
    public partial class Player : ILifeform
    {
    }
}
