/*
 * Ability that puts the player at the cryptic console and passes direction keys to it. Awake
 * caches the player's cryptic and raises its open-helm event, and OnDestroy raises the close
 * event. AbilityStarted resets the look pitch and yaw, enables the cryptic's input and binds the
 * key handlers before raising the entry event and activating the cryptic. Key handlers record the
 * held direction in _pressedDirection and forward up or down key events through SendInput, which
 * only reaches the cryptic while its input is enabled. DisableInput unbinds the same handlers and
 * raises the exit event; AbilityStopped calls it and then stops the cryptic gameplay.
 */
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using Opsive.UltimateCharacterController.Traits;
using Opsive.UltimateCharacterController.Utility;
using UnityEngine;
using UnityEngine.InputSystem;

    public class CrypticInteract : Ability, IRequiresActivationSource, IInputActionMapRequest
    {
        /// <summary>
        /// Direction ids stored in _pressedDirection and read by OnDirectionalAbility; -1 means no
        /// direction is held.
        /// </summary>
        public const int DIR_UP = 0;
        public const int DIR_DOWN = 1;
        public const int DIR_LEFT = 2;
        public const int DIR_RIGHT = 3;
        public const float HALF_INPUT_VALUE = 0.5f;
        public const float QUARTER_INPUT_VALUE = 0.25f;
        
        [SerializeField] public float maxInteractionDistance = 15f;
        
        public CrypticCore _cryptic;
        public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        public LocalPlayer _localPlayer;
        public int _pressedDirection = -1;
        
        public override bool IsConcurrent => true;
        
        public InputActionReferences InputActionReferences => _cryptic.InputActionReferences;
        /// <summary>
        /// Backing field for AbilityActivator.
        /// </summary>
        public IAbilityActivator MainAbilityActivator;
        public IAbilityActivator AbilityActivator { get => MainAbilityActivator; set => MainAbilityActivator = value; }
        public float MaxInteractionDistance { get => maxInteractionDistance; set => maxInteractionDistance = value; }

        public override void Awake()
        {
            base.Awake();
            _localPlayer = (LocalPlayer)CgGame.Player;
            _cryptic = _localPlayer.Cryptic;
            // The null-conditional skips the helm event when the cryptic has no attached ship.
            _cryptic.AttachedSpacecraft?.helmOperators.ThrowOpenHelmEvent();
            _listeners.Register(CgServer.InCharacterSelect, () => {
                m_CharacterLocomotion.TryStopAbility(this);
            });
        }

        public override void OnDestroy()
        {
            _listeners.Dispose();
            DisableInput();
            _cryptic.AttachedSpacecraft?.helmOperators.ThrowCloseHelmEvent();
            _cryptic = null;
        }

        public override void AbilityStarted()
        {
            base.AbilityStarted();
            

            // Look pitch and yaw are zeroed so each session starts from a neutral view.
            m_Character.LocalLookSource.Pitch = 0;
            m_Character.LocalLookSource.Yaw = 0;
            
            _cryptic.EnableInput();
            InputActionReferences inputs = _cryptic.InputActionReferences;
            
            // Up and Down share one press handler, which tells them apart by action, but each has
            // its own release handler; Left and Right use a single handler for press and release.
            inputs.Up.action.performed += OnPrimaryInput;
            inputs.Up.action.canceled += OnUp;
            
            inputs.Down.action.performed += OnPrimaryInput;
            inputs.Down.action.canceled += OnDown;
            
            inputs.Left.action.performed += OnLeft;
            inputs.Left.action.canceled += OnLeft;
            
            inputs.Right.action.performed += OnRight;
            inputs.Right.action.canceled += OnRight;
            
            inputs.RotateUp.action.performed += OnVertical;
            inputs.RotateUp.action.canceled += OnVertical;
            
            inputs.RotateDown.action.performed += OnVertical;
            inputs.RotateDown.action.canceled += OnVertical;
            
            inputs.RotateLeft.action.performed += OnHorizontal;
            inputs.RotateLeft.action.canceled += OnHorizontal;
            
            inputs.RotateRight.action.performed += OnHorizontal;
            inputs.RotateRight.action.canceled += OnHorizontal;

            inputs.Out.action.performed += OnExitInput;
            // The entry event and activation come after all handlers are bound, so input raised by
            // activation is already handled.
            _cryptic.AttachedSpacecraft?.helmOperators.ThrowCrypticEntryEvent();
            _cryptic.Activate();

        }
        
        public void DisableInput()
        {
            // The cryptic's own input is turned off before the handlers are removed.
            _cryptic.DisableInput();
            InputActionReferences inputs = _cryptic.InputActionReferences;
            
            inputs.Up.action.performed -= OnPrimaryInput;
            inputs.Up.action.canceled -= OnUp;
            
            inputs.Down.action.performed -= OnPrimaryInput;
            inputs.Down.action.canceled -= OnDown;
            
            inputs.Left.action.performed -= OnLeft;
            inputs.Left.action.canceled -= OnLeft;
            
            inputs.Right.action.performed -= OnRight;
            inputs.Right.action.canceled -= OnRight;
            
            inputs.Out.action.performed -= OnExitInput;
            
            inputs.RotateUp.action.performed -= OnVertical;
            inputs.RotateUp.action.canceled -= OnVertical;

            inputs.RotateDown.action.performed -= OnVertical;
            inputs.RotateDown.action.canceled -= OnVertical;

            inputs.RotateLeft.action.performed -= OnHorizontal;
            inputs.RotateLeft.action.canceled -= OnHorizontal;

            inputs.RotateRight.action.performed -= OnHorizontal;
            inputs.RotateRight.action.canceled -= OnHorizontal;
            
            _cryptic.AttachedSpacecraft?.helmOperators.ThrowCrypticExitEvent();
        }

        // Called after the character stops the ability.
        public override void AbilityStopped(bool force)
        {
            // Input is removed before the cryptic gameplay is stopped.
            DisableInput();
            _cryptic.StopCrypticGameplay();
            base.AbilityStopped(force); 
        }

        /// <summary>
        /// The up or down key went down: that direction is pressed.
        /// </summary>
        public void OnPrimaryInput(InputAction.CallbackContext obj)
        {
            // Anything other than the Up action is treated as Down.
            bool up = obj.action == InputActionReferences.Up.action;
            _pressedDirection = up ? DIR_UP : DIR_DOWN;
            SendInput(up ? AbilityInputAction.Up : AbilityInputAction.Down, AbilityInputActionType.Down);
        }
        
        public void OnUp(InputAction.CallbackContext obj)
        {
            _pressedDirection = -1;
            SendInput(AbilityInputAction.Up, AbilityInputActionType.Up);
        }
        
        public void OnDown(InputAction.CallbackContext obj)
        {
            _pressedDirection = -1;
            SendInput(AbilityInputAction.Down, AbilityInputActionType.Up);
        }
        
        public void OnLeft(InputAction.CallbackContext obj)
        {
            // A press holds DIR_LEFT and sends Down; a cancel clears to -1 and sends Up.
            _pressedDirection = obj.performed ? DIR_LEFT : -1;
            SendInput(AbilityInputAction.Left, obj.performed ? AbilityInputActionType.Down : AbilityInputActionType.Up);
        }
        
        public void OnRight(InputAction.CallbackContext obj)
        {
            _pressedDirection = obj.performed ? DIR_RIGHT : -1;
            SendInput(AbilityInputAction.Right, obj.performed ? AbilityInputActionType.Down : AbilityInputActionType.Up);
        }

        /// <summary>
        /// Hands a key of the console to the cryptic while its input is on.
        /// </summary>
        public void SendInput(AbilityInputAction action, AbilityInputActionType type)
        {
            // Keys are dropped when the cryptic is gone or its input is disabled.
            if (_cryptic != null && _cryptic.InputEnabled)
            {
                _cryptic.OnAbilityInput(new AbilityInputData(action, type));
            }
        }

        public void OnHorizontal(InputAction.CallbackContext obj)
        {
            
        }
        
        public void OnVertical(InputAction.CallbackContext obj)
        {
           
        }

        public void OnDirectionalAbility(float v, int id, AbilityInputAction action)
        {
            if (id == DIR_UP) // Turn camera upwards
            {
                // Pitch stays within -90 to 0: at -80, turning up by 20 gives -100, clamped to
                // -90.
                _cryptic.Crypyic.pitch = Mathf.Clamp(_cryptic.Crypyic.pitch - v, -90.0f, 0.0f);
            }
            else if (id == DIR_DOWN) // Turn camera downwards
            {
                _cryptic.Crypyic.pitch = Mathf.Clamp(_cryptic.Crypyic.pitch + v, -90.0f, 0.0f);
            }
            else if (id == DIR_LEFT) // Turn camera to the left
            {
                // Yaw is clamped at ±180 rather than wrapped: at 170, turning right by 20 stops at
                // 180.
                _cryptic.Crypyic.yaw = Mathf.Clamp(_cryptic.Crypyic.yaw - v, -180f, 180f);
            }
            else // Turn camera to the right
            {
                _cryptic.Crypyic.yaw = Mathf.Clamp(_cryptic.Crypyic.yaw + v, -180f, 180f);
            }
        }

        public void OnBidirectionalAbility(float v, int negativeID, AbilityInputAction negativeAction, int positiveID, AbilityInputAction positiveAction)
        {
            
        }

        public void Exit()
        {
            m_CharacterLocomotion.TryStopAbility(this);
        }

        public void OnExitInput(InputAction.CallbackContext obj)
        {
            Exit();
        }

        public override void LateUpdate()
        {
            // Runs every late update and zeroes the local x angle, so the character never keeps a
            // pitch tilt while at the console.
            Vector3 localRotation = m_Character.transform.localEulerAngles;
            localRotation.x = 0;
            m_Character.transform.localEulerAngles = localRotation;
        }
    }
