namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Which booster a module item carries; None hides the modifier block of its context popup.
    /// </summary>
    public enum ModuleBoosterType
    {
        None
    }
}
