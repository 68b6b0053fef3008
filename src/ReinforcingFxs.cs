/*
 * Turns reinforcement state changes of the watched ActReinforce action into UnityEvents for
 * visuals: OnEnable subscribes, OnDisable unsubscribes, and each state maps to one event, with the
 * started event also receiving the list of positions.
 */
using System.Collections.Generic;

using SYSALIN.Input;

using Gameplay.NPC.AI;

using UnityEngine;
using UnityEngine.Events;

public class ReinforcingFxs : AIActionFX<ActReinforce>
{
  [SerializeField]
  public UnityEvent<List<Vector3>> callStarted;
  [SerializeField]
  public UnityEvent callEnded;
  [SerializeField]
  public UnityEvent callCancelled;
  [SerializeField]
  public UnityEvent callSuccessful;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override void OnEnable()
  {
    base.OnEnable();
    Action.OnReinforcementStateChanged += ReinforcementStateChanged;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void ReinforcementStateChanged(ActReinforce.ReinforcementState reinforcementState, List<Vector3> positions)
  {
    // Events from an action that is done are dropped.
    if (Action.IsDone()) return;
    // Only the started state passes the positions on; the other three events take no arguments.
    switch (reinforcementState)
    {
      case ActReinforce.ReinforcementState.ReinforcementStarted:
        callStarted.Invoke(positions);
        break;
      case ActReinforce.ReinforcementState.ReinforcementEnded:
        callEnded.Invoke();
        break;
      case ActReinforce.ReinforcementState.ReinforcementCancelled:
        callCancelled.Invoke();
        break;
      case ActReinforce.ReinforcementState.ReinforcementSuccessful:
        callSuccessful.Invoke();
        break;
      default:
        // A state without a case here only logs a warning, so a new enum value needs its own case
        // and event.
        Debug.LogWarning("Unable to find reinforcing enum for visualization!");
        break;
    }
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void OnDisable()
  {
    // Removes the same handler added in OnEnable, so disable and re-enable cycles do not stack
    // subscriptions.
    Action.OnReinforcementStateChanged -= ReinforcementStateChanged;
  }
}
