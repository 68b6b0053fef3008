/// <summary>
/// The keys of the custom properties each player carries in the room.
/// </summary>
public static class PlayerProperties
{
    /// <summary>
    /// The player's id in the voice chat.
    /// </summary>
    public const string VoipID = "VoipID";

    /// <summary>
    /// What the player's ship has locked on to.
    /// </summary>
    public const string TargetLockedObject = "TargetLockedObject";
}
