namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The stages of a void jump, in the order a jump passes them: idle, the engines engaging,
    /// the void itself (by autopilot), approaching and arriving, holding at the exit, and the
    /// relocation and sector loading in between.
    /// </summary>
    public enum VoidJumpStateKind
    {
        Inactive,
        Engaging,
        Void,
        Autopilot,
        Approaching,
        ExitHold,
        Relocating,
        FetchSectorState,
        Arriving
    }
}
