using System;
using SYSALIN.GameLoopStateMachine;

/// <summary>
/// The local game loop while a game runs: the state the local player is in (the game itself, the
/// ship, the escape ship) and the one before it. No instance exists on the title screen.
/// </summary>
public class GameLoopState
{
    public static GameLoopState Instance { get; private set; }

    /// <summary>
    /// Raised with the old and new state whenever the local state changes.
    /// </summary>
    public static event Action<IState, IState> OnLocalGameStateChanged;

    /// <summary>
    /// The in-game state.
    /// </summary>
    public static IState Game => Client.Game.Instance;

    public IState CurrentState { get; private set; }

    public IState PreviousState { get; private set; }

    /// <summary>
    /// Starts the loop of a new game; the one before, if any, ends.
    /// </summary>
    public static GameLoopState Begin()
    {
        End();
        Instance = new GameLoopState();
        return Instance;
    }

    /// <summary>
    /// Ends the game's loop (back to the title): the current state is left.
    /// </summary>
    public static void End()
    {
        if (Instance == null)
            return;

        Instance.SetState(null);
        Instance = null;
    }

    public void SetState(IState state)
    {
        if (state == CurrentState)
            return;

        IState old = CurrentState;
        old?.OnExit(state);
        PreviousState = old;
        CurrentState = state;
        state?.OnEnter(old);
        OnLocalGameStateChanged?.Invoke(old, state);
    }

    public void ResumeLastState()
    {
        if (PreviousState != null)
            SetState(PreviousState);
    }

    /// <summary>
    /// The game is starting: the player is being spawned.
    /// </summary>
    public class Starting : LocalGameStateBase
    {
        public override SYSALIN.Client.Flow FlowPhase => SYSALIN.Client.Flow.Loading;
    }

    /// <summary>
    /// The game runs with the player spawned.
    /// </summary>
    public class Run : LocalGameStateBase
    {
        public override SYSALIN.Client.Flow FlowPhase => SYSALIN.Client.Flow.InGame;
    }
}
