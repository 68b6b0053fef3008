/*
 * Turns the sniper attack's steps into UnityEvents and drives charge animations on a set of
 * Animators. OnEnable subscribes to the AI's behaviour changes. When the sniper attack becomes
 * active, OnAIBehChanged subscribes to its step changes and replays the current step, and
 * UpdateBehaviourStep raises the event that matches the step. AnimateChargeUp and
 * AnimateChargeDown each set one trigger on every animator and clear the opposite one.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

public partial class AIChargeUpFX : AIBehaviourFX<BehSniperAttack>
{
    /// <summary>
    /// One event per SniperAttackStep, raised by UpdateBehaviourStep.
    /// </summary>
    public UnityEvent OnPositioning   = new UnityEvent();
    public UnityEvent OnChargeUp      = new UnityEvent();
    public UnityEvent OnAttacking     = new UnityEvent();
    public UnityEvent OnCooldown      = new UnityEvent();

    [SerializeField]
    public Animator[] animators = null;

    /// <summary>
    /// Animator parameter names; they must match the parameters defined in each animator's
    /// controller.
    /// </summary>
    [SerializeField]
    public string normalizedTimeId = "normalizedTime";

    [SerializeField]
    public string chargeUpId = "chargeUp";

    [SerializeField]
    public string chargeDownId = "chargeDown";
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        // Unity runs Awake before OnEnable, so ai has already been filled when this subscribes.
        ai.OnAIBehaviourChanged += OnAIBehChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        ai.OnAIBehaviourChanged -= OnAIBehChanged;
    }
    
    /// <summary>
    /// Follows the sniper's steps while the AI runs its sniper attack, and stops following them
    /// when it turns to another behaviour.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAIBehChanged(BaseBehaviour behaviour)
    {
        if (Behaviour == null)
        {
            return;
        }
        // Removing first keeps at most one subscription, even if the sniper attack is reported
        // active twice; removing a handler that is not subscribed does nothing.
        Behaviour.OnBehaviourStepChanged -= UpdateBehaviourStep;
        if (behaviour == Behaviour)
        {
            Behaviour.OnBehaviourStepChanged += UpdateBehaviourStep;
            // Fires the event for the step already in progress, because the step-change event only
            // reports later changes.
            UpdateBehaviourStep(Behaviour.ActiveBehaviourStep);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateBehaviourStep(BehSniperAttack.SniperAttackStep step)
    {
        // Steps not listed here raise no event.
        switch (step)
        {
            case BehSniperAttack.SniperAttackStep.Positioning:
                OnPositioning.Invoke();
                break;

            case BehSniperAttack.SniperAttackStep.Warmup:
                OnChargeUp.Invoke();
                break;

            case BehSniperAttack.SniperAttackStep.Attacking:
                OnAttacking.Invoke();
                break;

            case BehSniperAttack.SniperAttackStep.Cooldown:
                OnCooldown.Invoke();
                break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AnimateChargeUp()
    {
        foreach (Animator animator in animators)
        {
            // The normalized time is the ratio of fireChargeUp to AttackInterval, read from the
            // behaviour each time this is called.
            animator.SetFloat(normalizedTimeId, Behaviour.fireChargeUp / Behaviour.AttackInterval);
            animator.SetTrigger(chargeUpId);
            // Clearing the opposite trigger keeps a charge-down set earlier from firing after this
            // charge-up.
            animator.ResetTrigger(chargeDownId);
        }

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AnimateChargeDown()
    {
        foreach (Animator animator in animators)
        {
            animator.SetTrigger(chargeDownId);
            // Mirrors AnimateChargeUp: a pending charge-up trigger is cleared, so only the
            // charge-down transition runs.
            animator.ResetTrigger(chargeUpId);
        }
    }
}
