using Opsive.UltimateCharacterController.Character.MovementTypes;

namespace SYSALIN.Ship.Movement
{
    /// <summary>
    /// The movement of a character flying inside a ship, where the ship's walls keep it in.
    /// </summary>
    public class FlyingInShip : MovementType
    {
    }
}
