/*
 * Ability that runs one environment interaction at a time on the player's ship. The interact key
 * starts the ability or stops it if active, and asks the ship's raycaster for the closest
 * interaction; AbilityStarted then runs the interaction chosen in currentInteractable. Locking
 * ends the current debounced interaction but keeps the ability usable while the lock flag is set,
 * and unlocking clears it and searches again. Stopping force-closes the interaction, and on
 * destroy the UI is closed only in remote view when an unlocked interactable is set.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.Space.SpaceObjects;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Game;
using UnityEngine;
using UnityEngine.InputSystem;

    [DefaultStartType(Ability.AbilityStartType.Automatic)]
    [DefaultStopType(Ability.AbilityStopType.Manual)]
    public partial class EnvironmentInteract : Ability, IInputActionMapRequest
    {
        
        [SerializeField] public InputActionReference interactAction;
        [SerializeField] public InputActionReference lockAction;
        public ClickerInteractable currentInteractable;
        public LocalPlayer localPlayer;
        public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// While true, StartInteraction, StopInteraction and TryEndInteract leave the interaction
        /// alone.
        /// </summary>
        public bool interactionLocked;

        public override bool IsConcurrent => true;

        public override void Awake()
        {
            base.Awake();
            
            localPlayer = (LocalPlayer)CgGame.Player;
        }

        public override void Start() {
            base.Start();
            _listeners.Register(CgServer.InCharacterSelect, () => {
            	m_CharacterLocomotion.TryStopAbility(this);
            });
            
            _listeners.Register(LocalPlayer.OnDied, PlayerDied);
            // The interact action's press and stop handlers go through the collection, so Dispose
            // in OnDestroy removes them with the other listeners.
            _listeners.Add(interactAction?.action, PressInteraction, StopInteraction);
        }
        
        public void PlayerDied(SYSALIN.Game.Player.Player player)
        {
            if (currentInteractable == null) { return;}

            // Only helm interactions react to the player's death, by running an interval update.
            if (currentInteractable.interactionBehaviour is not HelmInteractions helmInteractions) { return; }
            helmInteractions.IntervalUpdate();
        }

        public override void OnDestroy()
        {
            _listeners.Dispose();
            base.OnDestroy();
            
            if (localPlayer?.InRemoteView != null && localPlayer.InRemoteView)
            {
                SYSALIN.ZalvaNor.Logger.CGDebug.LogWarning(
                    $"{nameof(EnvironmentInteract)} OnDestroy");
                // The UI is closed only when an interactable is set, the interaction is unlocked
                // and the player is in remote view; otherwise the three flags are logged.
                if (this is { currentInteractable: not null, interactionLocked: false } &&
                    CgGame.Player.InRemoteView == true)
                    currentInteractable.CloseUI(localPlayer.AttachedSpacecraft);
                else
                    SYSALIN.ZalvaNor.Logger.CGDebug.LogWarning(
                        $"{nameof(EnvironmentInteract)} OnDestroy CloseUi Not Called:" +
                        $"{currentInteractable != null}:" +
                        $"{interactionLocked == false}:" +
                        $"{CgGame.Player.InRemoteView == true}");
            }
        }

        public override void AbilityStarted()
        {
            //we only want one interaction and not to do it when the ability activates
            if (currentInteractable == null || m_CharacterLocomotion.ActiveAbilityCount > 1) 
            {	
                StopAbility();
                return; 
            }
            // The interaction event is raised before the behaviour's Interact runs.
            EventManager.Invoke(new EnvironmentInteractionEventArgs(currentInteractable));
            currentInteractable.interactionBehaviour.Interact(MainAbilityActivator);
        }

        // Called after the character stops the ability.
        public override void AbilityStopped(bool force) {
            // Force-closes any current interaction before the base stop; with no interactable this
            // is skipped.
            currentInteractable?.interactionBehaviour.ForceClosed();
            base.AbilityStopped(force);
        }
        
        public override bool CanStartAbility()
        {            
            // Needs a living character, an interactable or a lock, and either an interactable,
            // interaction points on the ship or an infantry room slot; a lock with no
            // interactable, no points and no infantry slot cannot start.
            return m_Character.IsAlive() &&
                   (currentInteractable != null||interactionLocked) && 
                   (currentInteractable ||
                   localPlayer.AttachedSpacecraft.interactionPointsList.Count > 0 ||
                   (localPlayer.AttachedSpacecraft.BoardingPosition.IsInfantryRoomSlot));
        }
        
        public override bool CanStopAbility(bool force)
        {
            return true;
        }

        public void LockInteraction(InputAction.CallbackContext obj)
        {
            if (!IsActive)
                return;
            if (currentInteractable == null)
                return;
            //weapons and hull interactions always use the unlocked so cant lock them
            if (currentInteractable.interactionBehaviour is not DebouncedInteractions)
                return;

            interactionLocked = true;
            currentInteractable.interactionBehaviour.EndInteract();
            currentInteractable = null;
        }

        public void UnlockInteraction(InputAction.CallbackContext obj)
        {
            interactionLocked = false;
            currentInteractable = null;
            var localAttached = localPlayer.AttachedSpacecraft;
            if (localAttached == null) //if you dont have a ship dont bother
                return;
            // After unlocking, the closest interaction is looked up again.
            localAttached.interactionRaycaster.GetClosestInteraction();
        }

        // Try to start the ability when the start key is pressed.
        public void StartInteraction(InputAction.CallbackContext obj)
        {
            // The performed phase is ignored; the handler acts on the other phases.
            if (obj.performed)
                return;
            var localAttached = localPlayer.AttachedSpacecraft;
            // When inactive it tries to start and goes on to look up an interaction; when active
            // it logs the ship's interactions, stops station scaling, stops itself and returns.
            if (!IsActive)
            {
                m_CharacterLocomotion.TryStartAbility(this);
            }
            else
            {
                if (localAttached != null)
                    LogShipInteractions(localAttached.interactionPointsList);
                //stop all the ui stations global position scalers
                EventManager.Invoke(new NavComputerEventArgs(null, NavComputerType.None, null) { EventName = "StationScalingWithGlobeStop" });
                m_CharacterLocomotion.TryStopAbility(this);
                return;
            }

            // No lookup happens while locked, without a ship, with an interaction already chosen,
            // or while command input is overridden.
            if (interactionLocked)
                return;
            if (localAttached == null) //if you dont have a ship dont bother
                return;
            if (currentInteractable != null)
                return;
            //if command input is overridden return
            if (localPlayer.CommandInput.IsOverridden())
                return;
            localAttached.interactionRaycaster.GetClosestInteraction();
        }

        // Stop the ability when the stop key is released.
        public void StopInteraction(InputAction.CallbackContext obj)
        {
            // Releasing the key ends the current interaction unless it is locked.
            if (interactionLocked)
                return;
            if (currentInteractable == null)
                return;
            currentInteractable.interactionBehaviour.EndInteract();
            currentInteractable = null;
        }
        
        
        public void TryEndInteract()
        {
            if (interactionLocked)
                return;

            if (currentInteractable == null)
                return;

            // Same steps as StopInteraction, for callers that have no input context.
            currentInteractable.interactionBehaviour.EndInteract();
            currentInteractable = null;
        }
        
        public void TryStartInteract()
        {
            // Only asks to start; an active ability is left as it is.
            if (!IsActive)
            {
                m_CharacterLocomotion.TryStartAbility(this);
            }
        }

        public override void Update()
        {

        }
    }
