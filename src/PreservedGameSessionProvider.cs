using SYSALIN.Profile;

/// <summary>
/// The preserved session of the local player's profile, and the quest settings to go on with it.
/// </summary>
public static class PreservedGameSessionProvider
{
    /// <summary>
    /// The session the profile preserved; null when there is none.
    /// </summary>
    public static PreservedGameSession LoadPreservedGameSession()
    {
        return PlayerProfile.Instance?.PreservedSession?.PreservedSession;
    }

    /// <summary>
    /// The quest, seed and progress the preserved session goes on with; null for no session.
    /// </summary>
    public static PreservedQuest LoadSessionOverrideSettings(PreservedGameSession session)
    {
        return session?.PreservedQuest;
    }
}
