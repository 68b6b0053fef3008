using Gameplay.Ship.VoidJump;
using SYSALIN.Space;

namespace SYSALIN.Ship.Modules
{
    public partial class Cell
    {
        /// <summary>
        /// The void jump system of the ship the cell is part of; null outside a ship with one.
        /// </summary>
        public VoidJumpSystem VoidJumpSystem
        {
            get
            {
                var ship = GetComponentInParent<PlayerControlledShip>();
                return ship != null ? ship.ControlledVoidJumpSystem : GetComponentInParent<VoidJumpSystem>();
            }
        }
    }
}
