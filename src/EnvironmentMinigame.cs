/*
 * An Opsive ability that forwards interact input to the clicker interactable currently stored in
 * currentInteractable. It refuses to start while that field is null. Starting moves the
 * character's GameObject to the Character layer, and stopping moves it back to VisualOnly. Input
 * callbacks pass through StartInteraction and StopInteraction, which return early when there is
 * nothing to act on. Otherwise they go through TryStartInteract or TryEndInteract, which call into
 * the interactable with the cached local player.
 */
using UnityEngine;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Events;
using Opsive.UltimateCharacterController.Objects.ItemAbilities;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using Opsive.UltimateCharacterController.Utility;
using Opsive.UltimateCharacterController.Zones;
using Opsive.Shared.Game;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.Shared.Events;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Network;
using SYSALIN.Game.Player;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Object;
using SYSALIN.Input;
using UnityEngine.InputSystem;

/// <summary>
/// Automatic start means no input button starts the ability; the framework attempts it whenever
/// CanStartAbility allows. Manual stop leaves ending it to code that calls StopAbility.
/// </summary>
[DefaultStartType(AbilityStartType.Automatic), DefaultStopType(AbilityStopType.Manual)]
public class EnvironmentMinigame : Ability, IInputActionMapRequest
{
    [SerializeField]
    public UnityEngine.InputSystem.InputActionReference interactAction;

    public ClickerInteractable currentInteractable;
    public AbstractInteractable currentInfoInteractable;

    public LocalPlayer localPlayer;
    public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
    public override bool IsConcurrent => false;

    public override void Awake()
    {
        base.Awake();
        // The singleton is read once here, so LocalPlayer.INSTANCE must exist before this ability
        // awakes, or localPlayer stays null for TryStartInteract.
        localPlayer = LocalPlayer.INSTANCE;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Disposing the collection drops every subscription registered through it, together with
        // the ability.
        _listeners.Dispose();
    }
    public override void AbilityStarted()
    {
        base.AbilityStarted();

        m_GameObject.layer = LayerManager.Character;
    }

    // Called when the ability is stopped.
    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
        m_GameObject.layer = LayerManager.VisualOnly;

    }

    public override bool CanStartAbility()
    {
        // The ability is refused until something assigns an interactable; because the start type
        // is Automatic, it starts on its own once one is set.
        if (currentInteractable == null)
            return false;

        return base.CanStartAbility();
    }

    public override bool CanStopAbility(bool force)
    {
        return base.CanStopAbility(force);
    }

    public void StartInteraction(InputAction.CallbackContext obj)
    {
        if(currentInteractable == null)
        {
            return;
        }

        TryStartInteract();
    }

    public void StopInteraction(InputAction.CallbackContext obj)
    {
        // A release is ignored unless the interactable also has an interactPlayer, so only an
        // interaction that was actually started gets ended.
        if (currentInteractable == null|| currentInteractable.interactPlayer == null)
        {
            return;
        }


        TryEndInteract();
   }
    public void TryEndInteract()
    {
        if(currentInteractable == null)
        {
            return;
        }
        currentInteractable.EndInteract();
    }
    public void TryStartInteract()
    {
        if (currentInteractable == null)
        {
            return;
        }
        currentInteractable.StartInteract(localPlayer);
    }

    public override void Update()
    {
        base.Update();

    }
}
