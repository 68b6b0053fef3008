using System;

/// <summary>
/// The start of a match and why it starts.
/// </summary>
public class MatchStart
{
    public enum MatchStartReason
    {
        StartHubLevel
    }

    public MatchStartReason matchStartReason;
}

/// <summary>
/// Tells the listeners a match starts.
/// </summary>
public static class GlobalMatchStartEvent
{
    public static event Action<MatchStart> OnMatchStart;

    public static void Trigger(MatchStart matchStart) => OnMatchStart?.Invoke(matchStart);
}
