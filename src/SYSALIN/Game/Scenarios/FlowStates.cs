namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The flows a game can be started with.
    /// </summary>
    public enum FlowStates
    {
        Exploration,
        Combat,
        Tutorial,
    }
}
