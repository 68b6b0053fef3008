namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Marks an interaction handler that puts its required interaction modes in force as soon as
    /// it starts.
    /// </summary>
    public interface IInteractionModeHandler
    {
    }
}
