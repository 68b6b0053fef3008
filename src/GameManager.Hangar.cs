/// <summary>
/// GameManager as the ship's displays ask where the game stands.
/// </summary>
public partial class GameManager
{
    /// <summary>
    /// True while the running session is the hub, where ships stand in the hangar.
    /// </summary>
    public static bool InHangar()
    {
        GameSession session = GameSession.Instance;
        return session != null && session.IsHub;
    }
}
