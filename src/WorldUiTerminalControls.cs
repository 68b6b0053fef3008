/*
 * World-space UI version of the terminal ability. It follows the same start, stop and same-frame
 * rules, but finds its WorldSpaceUI in a parent and gets localPlayer and terminalScreen from
 * outside. It ties the activator stop to the player's HideCharacterBlocker. Its destroy listener
 * has no enable check, and a non-forced stop goes through without a log.
 */
using SYSALIN.Client.UI.Terminals;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using Gameplay.Terminals;
using UnityEngine;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;

[DefaultStartType(Ability.AbilityStartType.Automatic)]
[DefaultStopType(Ability.AbilityStopType.Manual)]
public partial class WorldUiTerminalControls : Ability, IRequiresActivationSource, IShowCursorSource, IInputActionMapRequest
{
    /// <summary>
    /// Not set in Awake; while it is null, SetTerminalState skips the blocker and activator step.
    /// </summary>
    public LocalPlayer localPlayer;
    public WorldSpaceUI terminalUi;
    public TerminalScreen terminalScreen;
    public AutoUnsubscribeCollection _listener;
    public int _abilityFrameStarted;
  
    public override bool IsConcurrent => true;
    public InputActionReferences InputActionReferences => InputActionReferenceCache.GetReference<TerminalControlsInputActionMap>();
    
    
    // ACTIVATIONSOURCE: LOCALPLAYER
    public IAbilityActivator AbilityActivator { get; set; }
    public override void Awake()
    {
        base.Awake();

        terminalUi = GetComponentInParent<WorldSpaceUI>();

        _listener = new AutoUnsubscribeCollection();
    }

    public override void OnDestroy()
    {
        OnDestroyed.Publish();
        _listener?.UnsubscribeAll();
        _listener = null;
        base.OnDestroy();
    }


    public override void AbilityStarted()
    {
        base.AbilityStarted();
        
        if (terminalScreen == null)
        {
          // Only logged; the ability still starts and enters the terminal state.
          Debug.LogError("Terminal Has no active Screen");
        }

        _abilityFrameStarted = Time.frameCount;

        SetTerminalState(true);
        
        // This persisting listener force-stops the ability when OnDestroy publishes OnDestroyed.
        _listener.Listen(OnDestroyed, builder => builder.WithOptions(option => option.Persist())
            .WithAction(() =>
            {
                ForceStopAbility(true);
            }));
    }

    public override void AbilityStopped(bool force)
    {
        if (_listener != null)
        {
            _listener.UnsubscribeAll();
        }
        // Runs for forced and unforced stops alike.
        SetTerminalState(false);
        
        base.AbilityStopped(force);
    }

    public override bool CanStartAbility()
    {
        return !ActivatableObjectsSystem.Instance.IsActivationBlocked();
    }


    public override bool CanStopAbility(bool force)
    {
        // A start and an unforced stop on the same frame, for example both on frame 120, is
        // refused.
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
      if (obj.control.device is Gamepad)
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
        
        m_CharacterLocomotion.TryGetAbility(out AimAbility aim);
        // Aim is force-stopped on both entry and exit, and turned back on only on exit.
        aim?.ForceStopAbility(true);
        if (aim != null)
            aim.enabled = !enableTerminal;
        
        if (localPlayer != null)
        {
          // Entering subtracts true and leaving subtracts false through the blocker's own -=
          // operator; the activator stop below runs only when the blocker then tests false.
          localPlayer.HideCharacterBlocker -= enableTerminal;
          if (!localPlayer.HideCharacterBlocker)
          {
            localPlayer.LocalPlayerForm.AbilityActivator.ForceStopAbility(GetType());
          }
        }
    }
}
