namespace SYSALIN.GameLoopStateMachine
{
    public partial interface IState
    {
        /// <summary>
        /// The state's name as shown to a reader, e.g. "Ingame State" for GSIngame.
        /// </summary>
        string DisplayName => $"{StateName} State";
    }
}
