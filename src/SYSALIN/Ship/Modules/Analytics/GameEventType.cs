namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Game events the session tells every client about.
    /// </summary>
    public enum GameEventType
    {
        None,
        PlayerHelmCockpitControlsChange
    }
}
