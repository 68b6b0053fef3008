/*
 * Turns void-jump state changes reported by PlayerControlledShip into UnityEvents assigned in the
 * inspector. Start walks from the VoidJumpState on this GameObject to its highest parent and keeps
 * that state's system, whose flags decide which event some handlers fire. The jump-state and
 * exit-game-entered subscriptions last from OnEnable to OnDisable, while the exit-game-exited one
 * lasts from Awake to OnDestroy. Entering the exit-game screen therefore silences this component,
 * and leaving it turns the component back on. Each change can fire one entry event for the new
 * state and one exit event for the previous one.
 */
using UnityEngine;
using UnityEngine.Serialization;

using Gameplay.Ship.VoidJump;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using SYSALIN.Network;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Space;
using InactiveState = Gameplay.Ship.VoidJump.VoidJumpInactive;
using JumpExitVectorSet = Gameplay.Ship.VoidJump.VoidJumpExitVectorSet;
using JumpAlignmentState = Gameplay.Ship.VoidJump.VoidJumpAligning;
using PanToTravelState = Gameplay.Ship.VoidJump.VoidJumpTravellingStable;
using SpinningUpState = Gameplay.Ship.VoidJump.VoidJumpSpinningUp;
using TravellingState = Gameplay.Ship.VoidJump.VoidJumpTravellingUnstable;
using ApproachingDestinationState = Gameplay.Ship.VoidJump.VoidJumpApproachingDestination;
using SpinningDownState = Gameplay.Ship.VoidJump.VoidJumpSpinningDown;
using InterdictionState = Gameplay.Ship.VoidJump.VoidJumpInterdiction;

public class VoidJumpStateEvents : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDisable, so jump-state and exit-game-entered callbacks exist only while the
    /// component is enabled.
    /// </summary>
    public readonly AutoUnsubscribeCollection listeners = new();
    /// <summary>
    /// Kept separate so that the callback which re-enables this component survives OnDisable.
    /// </summary>
    private readonly AutoUnsubscribeCollection exitGameExitedListener = new();
    public VoidJumpSystem voidJumpSystem;
    public bool isFastEnough;

    [SerializeField]
    public UnityEvent OnInactive;
    /// <summary>
    /// FormerlySerializedAs lets values saved under the listed older field name load into this
    /// field.
    /// </summary>
    [FormerlySerializedAs("OnImpulseExitVectorSet")]
    [SerializeField]
    public UnityEvent OnJumpExitVectorSet;
    [FormerlySerializedAs("OnImpulseRotating")]
    [SerializeField]
    public UnityEvent OnAligning;
    [FormerlySerializedAs("OnImpulseSpinUp")]
    [SerializeField]
    public UnityEvent OnSpinUp;
    [SerializeField]
    public UnityEvent OnTravellingStableEnter;
    [FormerlySerializedAs("OnImpulseTravel")]
    [SerializeField]
    public UnityEvent OnTravellingStableExit;
    [SerializeField]
    public UnityEvent OnStableTransitionToUnstable;
    [FormerlySerializedAs("OnImpulseApproachingDestination")]
    [SerializeField]
    public UnityEvent OnApproachingDestination;
    [FormerlySerializedAs("OnImpulseSpinDown")]
    [SerializeField]
    public UnityEvent OnSpinDown;
    [SerializeField]
    public UnityEvent OnSpinningDownExit;
    [SerializeField]
    public UnityEvent OnTravellingUnstableEnter;
    [SerializeField]
    public UnityEvent OnTravellingUnstableExit;
    [SerializeField]
    public UnityEvent OnUnstableTransitionToApproaching;
    [SerializeField]
    public UnityEvent OnInterdictionEnter;
    [SerializeField]
    public UnityEvent OnInterdictionExit;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        VoidJumpState jumpStates;
        VoidJumpState jumpState;

        jumpStates = GetComponent<VoidJumpState>();
        jumpState = jumpStates.GetHighestParent();
        // voidJumpSystem is assigned only here, and the handlers that read its flags depend on
        // Start having run.
        voidJumpSystem = jumpState.system;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        exitGameExitedListener.Subscribe(UIMenu.OnExitGameExited, OnExitGameExited);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        exitGameExitedListener.Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        listeners.Subscribe(PlayerControlledShip.OnPreviousStateRelevantJumpStateChanged, OnPreviousStateRelevantJumpStateChanged);
        listeners.Subscribe(UIMenu.OnExitGameEntered, OnExitGameEntered);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        listeners.Clear();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnExitGameEntered()
    {
        // Disabling runs OnDisable, which clears the listeners made in OnEnable; the one that
        // re-enables this component on exit-game exit lives until destroy.
        enabled = false;
    } 
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnExitGameExited()
    {
        enabled = true;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPreviousStateRelevantJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState activeState, VoidJumpState previousState)
    {
        // Drops any change that arrives while the component is disabled.
        if (!enabled)
            return;
        
        // Each as-cast is null unless activeState is of that type, so the chain below fires the
        // entry event of the first match in this order and fires nothing for unlisted types.
        InactiveState inactiveState = activeState as InactiveState;
        JumpExitVectorSet jumpExitVectorSet = activeState as JumpExitVectorSet;
        JumpAlignmentState jumpAlignmentState = activeState as JumpAlignmentState;
        PanToTravelState panToTravelState = activeState as PanToTravelState;
        SpinningUpState spinningUpState = activeState as SpinningUpState;
        TravellingState travellingState = activeState as TravellingState;
        ApproachingDestinationState approachingDestinationState = activeState as ApproachingDestinationState;
        SpinningDownState spinningDownState = activeState as SpinningDownState;
        InterdictionState interdictionState = activeState as InterdictionState;

        if (inactiveState != null)
        {
            OnInactiveEntered();
        }
        else if (jumpExitVectorSet != null)
        {
            OnJumpExitVectorSetEntered();
        }
        else if (jumpAlignmentState != null)
        {
            OnAligningEntered();
        }
        else if (panToTravelState != null)
        {
            OnTravellingStableEntered();
        }
        else if (spinningUpState != null)
        {
            OnSpinUp?.Invoke();
        }
        else if (travellingState != null && travellingState.hadInterdiction && !travellingState.isStable)
        {
            // A travelling state fires the unstable entry only after an interdiction and while not
            // stable; otherwise it gets no entry event.
            OnTravellingUnstableEnter?.Invoke();
        }
        else if (approachingDestinationState != null)
        {
            OnApproachingDestination?.Invoke();
        }
        else if (spinningDownState != null && previousState.GetType() != typeof(InterdictionState))
        {
            // Spinning down straight out of interdiction fires no entry event. The test compares
            // exact types, so a type derived from the interdiction state does not count.
            OnSpinningDownEntered();
        }
        else if (interdictionState != null)
        {
            OnInterdiction();
        }
    
        // Exit events are chosen independently of the entry chain, and the inactive, spinning-up
        // and approaching branches fire nothing. For example, going from stable travel to an
        // interdicted, unstable travelling state fires OnTravellingUnstableEnter and then
        // OnTravellingStableExit.
        if (previousState is InactiveState inactiveState2)
        {
        }
        else if (previousState is JumpExitVectorSet jumpExitVectorSet2)
        {
            // Leaving either the exit-vector-set state or the aligning state fires
            // OnJumpExitVectorSet again.
            OnJumpExitVectorSetEntered();
        }
        else if (previousState is JumpAlignmentState jumpAlignmentState2)
        {
            OnJumpExitVectorSetEntered();
        }
        else if (previousState is PanToTravelState panToTravelState2)
        {
            OnTravellingStableExited();
        }
        else if (previousState is SpinningUpState spinningUpState2)
        {
        }
        else if (previousState is TravellingState travellingState2 && travellingState2.hadInterdiction && !travellingState2.isStable)
        {
            // Mirrors the entry test, so the unstable exit fires only for a state that had an
            // interdiction and is not stable.
            OnTravellingUnstableExited();
        }
        else if (previousState is ApproachingDestinationState approachingDestinationState2)
        {
        }
        else if (previousState is SpinningDownState spinningDownState2)
        {
            OnSpinningDownExited();
        }
        else if (previousState is InterdictionState interdictionState2)
        {
            // For example, going from interdiction into spinning down fires no entry event and
            // fires only OnInterdictionExit here.
            OnInterdictionExited();
        }
    }

    //VoidJump states

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnJumpSpinningUpEntered()
    {
        // The same event the dispatcher invokes directly for a spinning-up state.
        OnSpinUp?.Invoke();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnJumpExitVectorSetEntered()
    {
        OnJumpExitVectorSet?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnJumpApproachingDestinationEntered()
    {
        OnApproachingDestination?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAligningEntered()
    {
            OnAligning?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnInactiveEntered()
    {
            OnInactive?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpinningDownEntered()
    {
        OnSpinDown?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTravellingStableEntered()
    {
        // Fires the stable-enter event when the system flags one; otherwise it falls back to the
        // stable-exit event if that is flagged, and fires nothing if neither is.
        if (voidJumpSystem.hasTravellingStableEnter)
            OnTravellingStableEnter?.Invoke();
        else
        {
            if (voidJumpSystem.hasTravellingStableExit)
                OnTravellingStableExit?.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTravellingStableExited()
    {
        OnTravellingStableExit?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpinningDownExited()
    {
        // Without the spinning-down exit flag, the spin-down event fires instead.
        if (voidJumpSystem.hasSpinningDownExit)
            OnSpinningDownExit?.Invoke();
        else
            OnSpinDown?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTravellingUnstableEntered()
    {
        // Same fallback as the stable case: the enter event if flagged, else the exit event if
        // flagged, else nothing.
        if (voidJumpSystem.hasTravellingUnstableEnter)
            OnTravellingUnstableEnter?.Invoke();
        else
        {
            if (voidJumpSystem.hasTravellingUnstableExit)
                OnTravellingUnstableExit?.Invoke();
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTravellingUnstableExited()
    {
        OnTravellingUnstableExit?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnInterdiction()
    {
        OnInterdictionEnter?.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnInterdictionExited()
    {
        OnInterdictionExit?.Invoke();
    }
}
