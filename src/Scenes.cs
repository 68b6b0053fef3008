/// <summary>
/// The game's scenes by build index.
/// </summary>
public enum Scenes
{
    Orbital
}
