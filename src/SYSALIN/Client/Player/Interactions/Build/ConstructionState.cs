namespace SYSALIN.Client.Player.Interactions.Build
{
    /// State of the construction process
    public enum ConstructionState : byte
    {
        /// <summary>
        /// The states run in order: Idle, Waiting, Working, Completing.
        /// </summary>
        Idle = 0, //Waiting for input
        Waiting = 1, //Has input, but hasn't held long enough
        Working = 2, //Doing the work
        Completing = 3, // construct: becoming buildable; deconstruct: becoming available
    }
}
