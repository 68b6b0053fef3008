/// <summary>
/// The space side of the running game as its callers reach it: the game's asset settings.
/// </summary>
public partial class SpaceManager
{
    /// <summary>
    /// The game's current asset settings.
    /// </summary>
    public static GameAssets GameAssets => GameAssets.S;
}
