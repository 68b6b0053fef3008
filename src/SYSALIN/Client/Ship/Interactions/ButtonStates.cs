namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Whether a physical button is up or held down.
    /// </summary>
    public enum ButtonStates
    {
        ButtonUp,
        ButtonDown
    }
}
