namespace SYSALIN.Space
{
    /// <summary>
    /// Where gameplay reports the events that count toward the player's progression.
    /// </summary>
    public static class OrbitzProgressionProvider
    {
        public static PlayerTriggerBundle PlayerTriggerBundle { get; } = new PlayerTriggerBundle();
    }
}
