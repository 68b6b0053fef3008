using System;
using Unity.Profiling;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;

/// <summary>
/// Matches the given integer parameter with the target value
/// </summary>
public class IntegerParameterDriver : StateMachineBehaviour
{
  public string ParameterName;
  public int Value;
  public TriggerStateTypes TriggerStates;

  [Flags]
  public enum TriggerStateTypes
  {
    OnEnter = 0,
    OnExit = 1
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    // OnEnter is zero, and HasFlag of zero is always true, so compare the value directly.
    if (TriggerStates != TriggerStateTypes.OnEnter) return;
    // Writes only to an enabled animator on an active object.
    if (!(animator is object && animator.enabled && animator.isActiveAndEnabled)) return;
    animator.SetInteger(ParameterName, Value);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    // OnEnter is zero, so this flag alone selects writing on exit instead of entry.
    if (!TriggerStates.HasFlag(TriggerStateTypes.OnExit)) return;
    if (!(animator is object && animator.enabled && animator.isActiveAndEnabled)) return;
    animator.SetInteger(ParameterName, Value);
  }
}
