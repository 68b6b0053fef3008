using SYSALIN.Input;

/// <summary>
/// The input action map requested while the player uses a terminal.
/// </summary>
public class TerminalControlsInputActionMap : InputActionReferences
{
}
