using Gameplay.Ship.VoidJump;

public partial class ShipStatus
{
    /// <summary>
    /// Whether the ship's void jump is being interdicted now.
    /// </summary>
    public bool OnJumpInterdictedCheck()
    {
        VoidJumpSystem voidJumpSystem = OwnerShipController != null ? OwnerShipController.ControlledVoidJumpSystem : null;
        return voidJumpSystem != null && voidJumpSystem.CurrentState is VoidJumpInterdiction;
    }
}
