namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The client loop's states by name (a state's <see cref="IState.StateName"/>), with None for a
    /// state outside this list and WarpSpace for travel between sectors.
    /// </summary>
    public enum GameLoopDefinition
    {
        None,
        Intro,
        Loading,
        LoadingGame,
        ClientStartGame,
        JoinExternalGame,
        CaptainLobby,
        Construction,
        Outbound,
        Ingame,
        WarpSpace,
        Success,
        EndSession,
        EndTallyScreen,
    }
}
