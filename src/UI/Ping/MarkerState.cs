namespace UI.Ping
{
    /// <summary>
    /// How a marker's leg is shown: Active hides it, Focused shows it.
    /// </summary>
    public enum MarkerState
    {
        Active,
        Focused
    }
}
