using SYSALIN.Space;
using Gameplay.Ship.VoidJump;

/// <summary>
/// Counts completed void jumps that finish with the controlled ship's health percentage at or below
/// MaxHpFraction.
/// </summary>
public class PlayerMetricVoidJump : PlayerMetric
{
    public float MaxHpFraction;

    public override void OnLoad()
    {
        ShipAbilities.OnVoidJumpStateChanged += VoidJumpStateChanged;
    }

    public override void OnUnload()
    {
        ShipAbilities.OnVoidJumpStateChanged -= VoidJumpStateChanged;
    }

    public void VoidJumpStateChanged(PlayerControlledShip ship, VoidJumpState newState, VoidJumpState previousState)
    {
        if (newState == VoidJumpState.Completed)
        {
            if (PlayerSpaceCraft.Local.ControlledShip.Health.Percentage <= MaxHpFraction)
            {
                AddProgress(1);
            }
        }
    }
}
