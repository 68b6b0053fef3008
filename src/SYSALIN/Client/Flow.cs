/*
 * Client flow phases returned by IState.GetFlowPhase; None is 0, the default.
 */
namespace SYSALIN.Client
{
    public enum Flow
    {
        None,
        Loading,
        Lobby,
        InGame,
        Results,
        Intro,
        Game,
    }
}
