/// <summary>
/// The application's state machine as the matchmaking lookups reach it: one instance, holding the
/// matchmaking context.
/// </summary>
public class StateMachine
{
    public static StateMachine singleton { get; } = new StateMachine();

    public MatchmakingContext MatchmakingContext { get; } = new MatchmakingContext();
}
