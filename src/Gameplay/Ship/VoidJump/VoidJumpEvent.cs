namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The moments of a void jump that the states announce to the ship's feedback (lights, sound,
    /// screen effects).
    /// </summary>
    public enum VoidJumpEvent
    {
        JumpAligning,
        VoidJumpExitAligning,
        JumpApproachSector,
        SpinningDown,
        Interdiction
    }
}
