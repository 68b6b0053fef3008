/*
 * Ability that is active while the local player uses a terminal module. Start records the frame,
 * stops and disables aiming, and listens for the ability's own destruction to force a stop. Stop
 * drops the listeners and turns aiming back on. It can start whenever object activation is not
 * blocked and, unless forced, cannot stop on the same frame it started.
 */
using System;
using SYSALIN.Client.UI.Terminals;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.Serialization;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;


[DefaultStartType(Ability.AbilityStartType.Automatic)]
[DefaultStopType(Ability.AbilityStopType.Manual)]
public partial class TerminalControls : Ability, IRequiresActivationSource, IShowCursorSource, IInputActionMapRequest
{
    public LocalPlayer _localPlayer;
    public TerminalModule _terminalModule;
    public AutoUnsubscribeCollection _listeners;
    public int _abilityFrameStarted;
  
    public override bool IsConcurrent => true;
    
    public InputActionReferences InputActionReferences => InputActionReferenceCache.GetReference<TerminalControlsInputActionMap>();

    
    // ACTIVATIONSOURCE: LOCALPLAYER
    public IAbilityActivator AbilityActivator { get; set; }

    public TerminalModuleMediator ActiveTerminalMediator { get; }
  
    public override void Awake()
    {
        base.Awake();
        _localPlayer = GetComponent<LocalPlayer>();
        _terminalModule = GetComponentInChildren<TerminalModule>(); // Since cells can be co-located. The Terminal is always present in a cell when present..
        _listeners = new AutoUnsubscribeCollection();
    }

    public override void OnDestroy()
    {
        OnDestroyed.Publish();
        if (_listeners != null)
        {
            _listeners.UnsubscribeAll();
            _listeners = null;
        }
        base.OnDestroy();
    }


    public override void AbilityStarted()
    {
        base.AbilityStarted();
        
        ConsoleProDebug.Watch("State Log - AbilityStarted", () => $"[{GetType().Name}] AbilityStarted");

        _abilityFrameStarted = Time.frameCount;

        SetTerminalState(true);
        
        // Exit Listeners
        _listeners.Listen(OnDestroyed, builder => builder.WithEnableCheck(() => _terminalModule).WithOptions(option => option.Persist())
            .WithAction(() =>
            {
                ConsoleProDebug.Watch("State Log - OnDestroyed", () => $"[{GetType().Name}] OnDestroyed");

                ForceStopAbility(true);
            }));
    }

    public override void AbilityStopped(bool force)
    {
        ConsoleProDebug.Watch("State Log - AbilityStopped", () => $"[{GetType().Name}] AbilityStopped");
        
        if (_listeners != null)
        {
            _listeners.UnsubscribeAll();
        }
        
        // A non-forced stop is logged and pauses the editor, then goes on with the normal
        // teardown.
        if (!force)
        {
            Debug.LogError("Not a forced stop.. something is fucky mucky");
            Debug.Break();
        }
        
        SetTerminalState(false);
        
        base.AbilityStopped(force);
    }

    public override bool CanStartAbility()
    {
        // The base start rules are not consulted; only the global activation block matters.
        return !ActivatableObjectsSystem.Instance.IsActivationBlocked();
    }


    /// <summary>
    /// A start followed by an unforced stop on frame 120 is refused; the same stop on frame 121
    /// passes.
    /// </summary>
    public override bool CanStopAbility(bool force)
    {
        return force == true || Time.frameCount != _abilityFrameStarted; // So player cannot spam E and turn themselves off and on again on the same frame...
    }

    #region Input Actions
    

    public void ExitTerminal(InputAction.CallbackContext obj)
    {
        // For key-binding class 
        ForceStopAbility(true);
    }
    
    public void ExitTerminalKeyboardOnly(InputAction.CallbackContext obj)
    {
        // Ignore controller input
        if(obj.control.device is Gamepad)
          return;
      
        ForceStopAbility(true);
    }

    #endregion

    /// <summary>
    /// Data collection side OR the consumption of UI level activations.
    /// </summary>
    public void SetTerminalState(bool enableTerminal) // Should called activate terminal...
    {
        ConsoleProDebug.LogToFilter($"Terminal is going to set its state to: {enableTerminal}", "Terminal");
        
        // Aim is stopped on both enter and exit; it is disabled while in the terminal and re-enabled on exit.
        m_CharacterLocomotion.TryGetAbility(out AimAbility aim);
        aim?.ForceStopAbility(true);
        if (aim != null)
            aim.enabled = !enableTerminal;
        
        if (_localPlayer != null)
        {
            // Runs on both entry and exit, asking the player form's activator to stop the ability
            // of this runtime type.
            _localPlayer.LocalPlayerForm.AbilityActivator.ForceStopAbility(GetType());
        }
    }
}
