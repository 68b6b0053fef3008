using UnityEngine.Events;

/// <summary>
/// Session-wide events the rewards display listens to.
/// </summary>
public partial class GameSession
{
    /// <summary>
    /// Raised once the universe of a session has loaded.
    /// </summary>
    public static readonly UnityEvent OnUniverseLoadComplete = new UnityEvent();

    /// <summary>
    /// Raised when a playthrough reward is being unlocked: whether to show it at once, the id of
    /// its unlockable entry, and how many.
    /// </summary>
    public static readonly UnityEvent<bool, GUIDUnion, int> OnPlaythroughRewardUnlockAttempt = new UnityEvent<bool, GUIDUnion, int>();
}
