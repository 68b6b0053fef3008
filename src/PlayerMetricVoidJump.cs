/*
 * Counts void jumps that complete straight after arriving while the local ship's damage percentage
 * is at most MaxHpFraction.
 */
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;

public class PlayerMetricVoidJump : PlayerMetric
{
    public float MaxHpFraction;

    public override void OnLoad()
    {
        PlayerControlledShip.OnVoidJumpStateChanged -= VoidJumpStateChanged;
        PlayerControlledShip.OnVoidJumpStateChanged += VoidJumpStateChanged;
    }

    public override void OnUnload()
    {
        PlayerControlledShip.OnVoidJumpStateChanged -= VoidJumpStateChanged;
    }

    public void VoidJumpStateChanged(PlayerControlledShip ship, VoidJumpState newState, VoidJumpState previousState)
    {
        // Either state may be null, and the null-conditional makes that a non-match; only the
        // Arriving-to-complete transition counts.
        if (newState?.StateKind == VoidJumpState.JUMP_COMPLETE && previousState?.StateKind == VoidJumpStateKind.Arriving)
        {
            // This reads the local player ship, not the ship passed with the event.
            if (PlayerControlledShip.LocalPlayerShip.Damage.Percentage <= MaxHpFraction)
            {
                AddProgress(1);
            }
        }
    }
}
