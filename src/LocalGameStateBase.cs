using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine;
using UnityEngine;

/// <summary>
/// A state of the local game loop (GameLoopState): it knows whether it is the current one and
/// since when.
/// </summary>
public abstract class LocalGameStateBase : IState
{
    public bool IsCurrent { get; private set; }

    /// <summary>
    /// The game time it was entered at; -1 before the first time.
    /// </summary>
    public float EnteredAt { get; private set; } = -1f;

    public bool Initialized { get; private set; }

    public abstract Flow FlowPhase { get; }

    public virtual void OnEnter(IState previousState)
    {
        IsCurrent = true;
        EnteredAt = Time.time;
    }

    public virtual void OnExit(IState nextState)
    {
        IsCurrent = false;
    }

    public void OnInit()
    {
        Initialized = true;
    }

    /// <summary>
    /// Seconds spent in the state, as of its last update.
    /// </summary>
    public float TimeInState { get; private set; }

    public void UpdateState()
    {
        if (IsCurrent)
            TimeInState = Time.time - EnteredAt;
    }

    public Flow GetFlowPhase() => FlowPhase;
}
