/*
 * Holds the character inside a clone tube as an Opsive ability started through an activator. On
 * start it hooks the leave input, fires the pick-up event for handheld item 2 and takes the
 * CloneTube from AbilityActivator. It then pins the character to the tube's inside point, which
 * UpdatePosition repeats every position update, removes the running and hovering stats and
 * triggers a stun. Holding ReturnToShip marks the tube as exitable, and cancelling the input
 * clears that mark. Stopping undoes these steps and calls the base stop last.
 */
using Photon.Pun;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.Utility;
using Opsive.UltimateCharacterController.Traits;
using Sirenix.OdinInspector;

using UnityEngine;
using UnityEngine.InputSystem;
using SYSALIN.Input;
using SYSALIN.Game.Player;
using SYSALIN.Network;

public class InClonetube : Ability, IRequiresActivationSource, IInputActionMapRequest
{
    public CloneTube ActiveClonetube;
    [SerializeField]
    public bool _allowInput = false;
    public LocalPlayer localPlayer;
    public CustomCharacterLocomotion _characterLocomotion;
    public bool _mayExitCloneTube = false;
    public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

    public override bool SyncAbilityState => true;

    public IAbilityActivator AbilityActivator { get; set; }

    public bool AllowInput
    {
        get => _allowInput;
        set => _allowInput = value;
    }

    public override void Awake()
    {
        base.Awake();
        localPlayer = LocalPlayer.INSTANCE;
        // Resolved through LocalPlayer in Awake, so the singleton and its player must exist before
        // this ability awakes.
        _characterLocomotion = localPlayer.m_Player.GetCachedComponent<CustomCharacterLocomotion>();

    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        SubscribeToInputDevice();
        EventHandler.ExecuteEvent(m_GameObject, "OnCharacterPickedUpItem", localPlayer.handheldItems[2]);
        _allowInput = true;
        _characterLocomotion.ForceRootMotion = true;
        // The activator that started this ability must be a CloneTube; the next two lines use it
        // right away.
        ActiveClonetube = AbilityActivator as CloneTube;
        ActiveClonetube.OnAbilityStarted();
        _characterLocomotion.SetPositionAndRotation(ActiveClonetube.pointPlayerInside.position, ActiveClonetube.pointPlayerInside.rotation);
        _mayExitCloneTube = false;
        localPlayer.onDisable += DisableInput;

        localPlayer.RemoveAbilityStats("ImRunning");
        localPlayer.RemoveAbilityStats("ImHovering");
        // TriggerStun(10000) here is paired with TriggerStun(0) in AbilityStopped.
        localPlayer.rollSystem.TriggerStun(10000);

    }

    public void SubscribeToInputDevice()
    {
        // ReturnToShip is hooked only when device action maps are not forwarded and the selected
        // input action passes IsCreatedAsset.
        if (!m_CharacterLocomotion.DeviceInputActionMapsForwarded && m_CharacterLocomotion.SelectedInputActionName != null &&
            m_CharacterLocomotion.SelectedInputActionName.IsCreatedAsset())
        {
            localPlayer.inputActionReferences.UI.ReturnToShip.performed += LeaveCloneTubeStarted;
            localPlayer.inputActionReferences.UI.ReturnToShip.canceled += LeaveCloneTubeCancelled;
        }
    }
    public override void AbilityStopped(bool force)
    {
        if (ActiveClonetube != null)
        {
            ActiveClonetube.OnAbilityStopped();
        }
        _characterLocomotion.ForceRootMotion = false;
        _allowInput = false;

        EventHandler.ExecuteEvent(m_GameObject, "OnCharacterDropItem", localPlayer.handheldItems[2], false);
        // Removal runs even when SubscribeToInputDevice skipped the add; removing a handler that
        // was never added leaves a C# event unchanged.
        localPlayer.inputActionReferences.UI.ReturnToShip.performed -= LeaveCloneTubeStarted;
        localPlayer.inputActionReferences.UI.ReturnToShip.canceled -= LeaveCloneTubeCancelled;
        localPlayer.onDisable -= DisableInput;


        localPlayer.rollSystem.TriggerStun(0);
        // The base stop comes last, after the tube, item and input have been released.
        base.AbilityStopped(force);

    }

    public void RequestOpenClonetube(InputAction.CallbackContext obj)
    {
        // Acts as a toggle: while input is allowed the request stops the ability, and otherwise it
        // starts it.
        if (AllowInput) StopAbility();
        else StartAbility();
    }

    public override void UpdatePosition()
    {
        // Repeating this each position update keeps locomotion from moving the character out of
        // the tube; it relies on ActiveClonetube being set in AbilityStarted.
        _characterLocomotion.SetPositionAndRotation(ActiveClonetube.pointPlayerInside.position, ActiveClonetube.pointPlayerInside.rotation);
    }

    public override void UpdateRotation()
    {
    }

    public override void Update()
    {
    }

    public void EnableInput()
    {
        _allowInput = true;
    }

    public void DisableInput()
    {
        _allowInput = false;
    }

    public void LeaveCloneTubeStarted(InputAction.CallbackContext obj)
    {
        localPlayer.HasIRLInput = false;
        // Pressing sets HasIRLInput to false and marks the exit as allowed only when a tube is
        // active; cancelling reverses both.
        _mayExitCloneTube = ActiveClonetube != null;

    }

    public void LeaveCloneTubeCancelled(InputAction.CallbackContext obj)
    {
        localPlayer.HasIRLInput = true;
        _mayExitCloneTube = false;

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        _listeners.Dispose();
        // TryToEnterClonetube is removed from CharacterDie here and also when entry is accepted or
        // denied.
        localPlayer.m_Player.CharacterDie -= TryToEnterClonetube;
    }

    public void TryToEnterClonetube()
    {
        // Check again the authority in case this player was not the one who done it first.
        localPlayer.m_Player.GetCachedComponent<CustomAbilityActivator>().TryToEnterClonetube(AbilityActivator as CloneTube);
    }

    public void EnterClonetubeAccepted(CloneTube cloneTube)
    {
        localPlayer.m_Player.CharacterDie -= TryToEnterClonetube;

    }

    public void EnterClonetubeDenied(CloneTube cloneTube)
    {
        localPlayer.m_Player.CharacterDie -= TryToEnterClonetube;
    }
    /// <summary>
    /// Returns the active input action to set IRL back to not pressed if player leaves.
    /// </summary>
    /// <returns></returns>
    public InputAction ActiveLeaveCloneTubeInput()
    {
        // Returns null when device maps are forwarded, which is the case in which
        // SubscribeToInputDevice does not hook ReturnToShip.
        if (!m_CharacterLocomotion.DeviceInputActionMapsForwarded)
        {
            return localPlayer.inputActionReferences.UI.ReturnToShip;
        }
        return null;
    }
}
