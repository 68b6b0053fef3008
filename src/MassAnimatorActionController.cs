/*
 * Two components that send one animator parameter to every animator in a serialized array: one
 * sets a bool, the other sets or resets a trigger.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class AnimatorBoolParameterMassHandler : MonoBehaviour
{
    [FormerlySerializedAs("dragonScaleAnimators")]
    [SerializeField] public Animator[] poolOfAnimators;
    [SerializeField] public string boolParameterName;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MassPassBool(bool submerge)
    {
        foreach (Animator anim in poolOfAnimators)
        {
            // Every animator gets the same value, so every array entry must be assigned.
            anim.SetBool(boolParameterName, submerge);
        }
    }
}

public class AnimatorTriggerParameterMassHandler : MonoBehaviour
{
    [SerializeField] public Animator[] poolOfAnimators;
    [SerializeField] public string parameterName;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MassSetTrigger()
    {
        foreach (Animator anim in poolOfAnimators)
        {
            anim.SetTrigger(parameterName);
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MassResetTrigger()
    {
        foreach (Animator anim in poolOfAnimators)
        {
            // Clears a trigger that is set but not yet consumed, on every animator.
            anim.ResetTrigger(parameterName);
        }
    }
}
