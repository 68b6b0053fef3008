using SYSALIN.Input;

/// <summary>
/// The input action map requested while the player moves in space or sits at a seat's controls.
/// </summary>
public class InSpaceControlsInputActionMap : InputActionReferences
{
}
