/// <summary>
/// The resources the local player's HUD names.
/// </summary>
public enum EResourceName
{
    Oxygen,
    Jetpack
}
