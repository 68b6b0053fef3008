/*
 * Plays the debuff applier's animation in step with the behaviour's cycle. While the behaviour
 * runs, Update sets the animator's NormalizedTime parameter from the deterministic tick clock on
 * every frame. When the behaviour stops, the parameter is pinned to 1 and the updates cease.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.Events;

public class AICyclicDebuffApplierFX : AICyclicAnimBehFX<BehDebuffApplier>
{
    /// <summary>
    /// Hashed once, so every SetFloat call uses the int id instead of the string.
    /// </summary>
    public static readonly int MotionTime = Animator.StringToHash("NormalizedTime");

    [SerializeField]
    public int animDurationMS = 0;

    /// <summary>
    /// Set by the start and stop hooks; Update does nothing while it is false.
    /// </summary>
    public bool _isAnimationActive = false;

    public override void BehaviourStarted()
    {
        Animator.SetFloat(MotionTime, 0f);

        _isAnimationActive = true;
    }

    public override void BehaviourStopped()
    {
        Animator.SetFloat(MotionTime, 1f);

        _isAnimationActive = false;
    }

    public void Update()
    {
        if (_isAnimationActive == false)
            return;
        
        Animator.SetFloat(MotionTime, GetCurrentCycleTimeNormalized());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetCurrentCycleTimeNormalized()
    {
        float elapsedMs = DeterministicTickRate.ElapsedTimeMilliseconds - Behaviour.CycleStartMs;
        float animDurationMs = animDurationMS;
        
        // The remainder gives the time into the current loop: with animDurationMS 1000 and 2500 ms
        // since CycleStartMs, the result is 500 / 1000 = 0.5.
        return (elapsedMs % animDurationMs) / animDurationMs;
    }
}
