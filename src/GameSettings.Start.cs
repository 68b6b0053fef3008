/// <summary>
/// GameSettings' start-up options.
/// </summary>
public partial class GameSettings
{
    /// <summary>
    /// When set, the ship computer comes on at once instead of running its start-up sequence.
    /// </summary>
    public static bool fasterStart;
}
