namespace UI.HUD
{
    /// <summary>
    /// What the portraits being built are for.
    /// </summary>
    public enum Portraits
    {
        None,
        Pings
    }

    /// <summary>
    /// The use of the portraits the UI builds now (Usage.Value).
    /// </summary>
    public static class PortraitScope
    {
        public static readonly EventVariable<Portraits> Usage = new EventVariable<Portraits>();
    }
}
