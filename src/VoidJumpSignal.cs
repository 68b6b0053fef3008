/// <summary>
/// Void jump signal kinds; HelmInput is 0, Deactivate last at 8.
/// </summary>
public enum VoidJumpSignal
{
    HelmInput,
    ExitVectorSet,
    ExitVectorUnset,
    RotationAligned,
    PoweredOff,
    EngineDischarged,
    BreakingSwitchPressed,
    BreakingSwitchReleased,
    Deactivate,
}
