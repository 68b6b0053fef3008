/// <summary>
/// The game's own input action maps, by name.
/// </summary>
public enum ECustomInputActionMap
{
    PlayerWheelMenu
}
