/*
 * A base class for an Opsive character ability that turns one input into tap-or-hold. While the
 * ability runs, the cursor is unlocked and the wheel action's performed and canceled events are
 * routed here. Update counts the held time and opens the wheel once it reaches ShortClickTime. On
 * release, Canceled stops the ability and calls UseDefault for a tap, or ItemSelected with the
 * wheel's choice for a hold. Subclasses supply those two actions.
 */
using SYSALIN.Input;
using Opsive.UltimateCharacterController.Character.Abilities;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Gameplay
{
    public abstract partial class WheelAbility : Opsive.UltimateCharacterController.Character.Abilities.Ability , IShowCursorSource
    {
        [SerializeField] public InputActionReference wheelAction;
        public IWheelMenu wheelMenu;
        /// <summary>
        /// Seconds that separate a tap from a hold. time counts from the ability's start or from
        /// the last performed event.
        /// </summary>
        public float ShortClickTime;
        public float time;
        /// <summary>
        /// Records whether the handlers below are attached, so OnDestroy detaches them only while
        /// they still are.
        /// </summary>
        public bool actionSubscribed;
        public override bool IsConcurrent {
            [MethodImpl(MethodImplOptions.NoInlining)] get => true;
        }

        public override bool SyncAbilityState {
            [MethodImpl(MethodImplOptions.NoInlining)] get => true;
        }

        public abstract void UseDefault();

        public abstract void ItemSelected(object obj);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Started(InputAction.CallbackContext context)
        {
            // A repeated performed event restarts the hold timer even when the ability cannot
            // start.
            if (CanStartAbility()){StartAbility();}
            time = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Canceled(InputAction.CallbackContext context)
        {
            // Nothing happens unless StopAbility succeeds. With ShortClickTime 0.25, a release at
            // 0.1 s calls UseDefault. A release at 0.6 s finds the wheel already opened by Update
            // and passes its selection to ItemSelected.
            if (StopAbility())
            {
                if(time < ShortClickTime )
                {
                    UseDefault();
                }
                if (wheelOpened)
                {
                    wheelOpened = false;
                    wheelMenu.Close(out object selection);
                    if (time >= ShortClickTime)
                    {
                        ItemSelected(selection);
                    }
                }
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanStartAbility()
        {
            // Blocked while any weapon fire, reload, inspect, light or aim action is in progress,
            // while a throwable is in use, or whenever the character is not standing.
            if(Gameplay.WeaponController.Instance.fireAction.action.inProgress||
               Gameplay.WeaponController.Instance.reloadAction.action.inProgress ||
               Gameplay.WeaponController.Instance.inspectAction.action.inProgress||
               Gameplay.WeaponController.Instance.lightAction.action.inProgress||
               Gameplay.WeaponController.Instance.aimAction.action.inProgress||
               !(m_CharacterLocomotion.MovingState == EMovingStateType.Standing)||
               Gameplay.WeaponController.Instance.ThrowableInUse()
               )
            {return false;}
            return base.CanStartAbility();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbilityStarted()
        {
            actionSubscribed = true;
            time = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            // The handlers attach only once the ability has started, so they respond only while it
            // runs.
            wheelAction.action.performed+=Started;
            wheelAction.action.canceled+=Canceled;
            base.AbilityStarted();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbilityStopped(bool force)
        {
            actionSubscribed = false;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            wheelAction.action.performed-=Started;
            wheelAction.action.canceled-=Canceled;
            
            base.AbilityStopped(force);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Update()
        {
            base.Update();
            time+= Time.deltaTime;
            // Held past a tap: the wheel opens for a choice.
            if (!wheelOpened && wheelMenu != null && time >= ShortClickTime)
            {
                wheelOpened = true;
                wheelMenu.Open();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Restores the locked, hidden cursor if the object is destroyed while the ability is
            // still running.
            if (actionSubscribed)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                wheelAction.action.performed-=Started;
                wheelAction.action.canceled-=Canceled;
            }
            
        }
        
        
        
    }
}
