/*
 * Base for Opsive character abilities that are driven by one Unity Input System action. Starting
 * the ability registers ActionPerformed and ActionCanceled for InputAction in an
 * AutoUnsubscribeCollection and enables them. Stopping the ability disables them, and destroying
 * it removes the subscription. Subclasses override the callbacks to react to the input.
 * IsConcurrent depends on LastInputAction, which ActionStarted records.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Gameplay.TacticalTargeting
{
    public class InputActionAbility : Ability
    {
        public string actionName;
        public InputActionReference InputAction;
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public LocalPlayer LocalPlayer;
        public InputActionReference LastInputAction;

        /// <summary>
        /// True only after ActionStarted has recorded a LastInputAction whose name matches
        /// InputAction's name; while LastInputAction is null it stays false.
        /// </summary>
        public override bool IsConcurrent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => LastInputAction != null && LastInputAction.name.Equals(InputAction.name);
        }

        /// <summary>
        /// Gets the action to enable/disable, defaults to InputAction.
        /// Override to provide alternative action selection logic.
        /// </summary>
        public virtual InputActionReference ResolvedInputAction {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => InputAction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            // Cached here because DisableInput uses it to clear the local player's logic
            // controller input actions.
            LocalPlayer = LocalPlayer.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbilityStarted()
        {
            base.AbilityStarted();
            // Only the performed and canceled callbacks are registered; base.AbilityStarted runs
            // first.
            _listeners.Add(InputAction, ActionPerformed, ActionCanceled);
            _listeners.Enable();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbilityStopped(bool force)
        {
            base.AbilityStopped(force);
            // The listeners are only disabled here and stay in the collection; OnDestroy removes
            // them.
            _listeners.Disable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ActionPerformed(InputAction.CallbackContext context) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ActionCanceled(InputAction.CallbackContext context) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ActionStarted(InputAction.CallbackContext context)
        {
            LastInputAction = context.action.ActionMapToReference();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            _listeners.Remove(InputAction);
            base.OnDestroy();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {
            // On an inactive ability this does nothing.
            if (IsActive) {
                StopAbility();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableInput() {
            // Besides disabling this ability's own listeners, this also clears the local player's
            // logic controller input actions.
            _listeners.Disable();
            LocalPlayer.ClearLogicControllerInputActions();
        }
    }
}
