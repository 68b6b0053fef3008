using Client.Player.Interactions;

/// <summary>
/// Game-wide signals, grouped by what they concern.
/// </summary>
public static class Events
{
    /// <summary>
    /// Signals about the player's character.
    /// </summary>
    public static class CharacterEvents
    {
        /// <summary>
        /// A hint should be shown (true) or hidden (false), with the hint's info.
        /// </summary>
        public static readonly GameSignal<bool, ContextInfo> PlayerHintRequested = new GameSignal<bool, ContextInfo>();
    }
}
