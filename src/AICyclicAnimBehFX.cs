/*
 * Calls start and stop hooks for a looping animation as the AI enters or leaves behaviour T.
 * Subclasses supply BehaviourStarted and BehaviourStopped, and while the component is enabled
 * OnAIBehChanged chooses between them on every AI behaviour change.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

public abstract class AICyclicAnimBehFX<T> : AIBehaviourFX<T> where T : BaseBehaviour
{
    public Animator Animator;

    public abstract void BehaviourStarted();
    public abstract void BehaviourStopped();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        ai.OnAIBehaviourChanged += OnAIBehChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        ai.OnAIBehaviourChanged -= OnAIBehChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAIBehChanged(BaseBehaviour behaviour)
    {
        // The null test keeps a null new behaviour from matching a Behaviour that was never found.
        // Every change to any other behaviour calls BehaviourStopped, even when this one was not
        // running, so implementations must accept repeated stops.
        if (behaviour != null && behaviour == Behaviour)
            BehaviourStarted();
        else
            BehaviourStopped();
    }
}
