/*
 * Toggles a movement speed multiplier for the character from an Input System action. StartRunning
 * records the start time and applies SpeedChangeMultiplier to locomotion, and StopRunning sets the
 * multiplier back to 1. Both go through ChangeActiveState, which updates _isActive and writes the
 * SpeedChange animator float. Update polls the action every frame and stops running while it is in
 * the Performed phase, and the release callback stops only when the release comes within
 * TAP_DURATION of the start. The ability runs alongside others, starts and stops manually, and
 * listens for option changes from Start until OnDestroy.
 */
namespace Opsive.UltimateCharacterController.Character.Abilities
{
    using Opsive.Shared.Events;
    using Opsive.UltimateCharacterController.Character.Abilities.AI;
    using Opsive.UltimateCharacterController.Utility;
    using Gameplay.Mutators;
    using UnityEngine;
    using Opsive.UltimateCharacterController.StateSystem;
    using Opsive.UltimateCharacterController.Events;
    using FMODUnity;
    using Opsive.UltimateCharacterController.Character;

    /// <summary>
    /// The SpeedChangeToggle ability allows the character to change the speed that they want to go, and it toggles on/off.
    /// </summary>
    [AllowDuplicateTypes]
    [DefaultInputName("Change Speeds Toggle")]
    [DefaultState("Run")]
    [DefaultStartType(AbilityStartType.Manual)]
    [DefaultStopType(AbilityStopType.Manual)]
    public partial class SpeedChangeToggle : Ability
    {
        /// <summary>
        /// Window in seconds after StartRunning within which a canceled release stops running; e.g.
        /// started at 10.0 s, a release at 10.2 s stops, and one at 10.5 s does nothing.
        /// </summary>
        public const float TAP_DURATION = .3f;
        [Tooltip("The speed multiplier when the ability is active.")]
        [SerializeField] public float m_SpeedChangeMultiplier;
        [Tooltip("The minimum value the SpeedChangeMultiplier can change the InputVector value to.")]
        [SerializeField] public float m_MinSpeedChangeValue;
        [Tooltip("The maximum value the SpeedChangeMultiplier can change the InputVector to.")]
        [SerializeField] public float m_MaxSpeedChangeValue;
        [Tooltip("Specifies the value to set the Speed Animator parameter to.")]
        [SerializeField] public float m_SpeedParameterValue;

        /// <summary>
        /// Input System action whose phase Update polls each frame.
        /// </summary>
        [SerializeField] public UnityEngine.InputSystem.InputActionReference m_InputSpeedChange;

        /// <summary>
        /// Set by AbilityStarted and AbilityStopped and also by ChangeActiveState, so StartRunning
        /// marks it active even when the ability itself has not started.
        /// </summary>
        public bool _isActive = false;
        public float _startTime;
        /// <summary>
        /// Raised around the StopRunning calls in this class and cleared right after them;
        /// SpeedChangeInputPerformed won't start running while it is true.
        /// </summary>
        public bool _shiftIsPressed;
        public float SpeedChangeMultiplier { get => m_SpeedChangeMultiplier; set => m_SpeedChangeMultiplier = value; }
        public float MinSpeedChangeValue { get => m_MinSpeedChangeValue; set => m_MinSpeedChangeValue = value; }
        public float MaxSpeedChangeValue { get => m_MaxSpeedChangeValue; set => m_MaxSpeedChangeValue = value; }
        public float SpeedParameter { get => m_SpeedParameterValue; set => m_SpeedParameterValue = value; }
        public override bool IsConcurrent => true;
        public override bool ShouldCheckInput() => true; // Overriding to always check for input, this allows the player to release shift during the DevMode state and still stop running

        public override void Start()
        {
            base.Start();
            // Paired with the removal in OnDestroy so the connection keeps no handler for a
            // destroyed ability.
            Gameplay.connection.OnOptionChange += OnOptionChanged;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Gameplay.connection.OnOptionChange -= OnOptionChanged;
        }

        public override void AbilityStarted()
        {
            base.AbilityStarted();
            _isActive = true;
        }

        public override void Update()
        {
            base.Update();

            // True on every frame the action stays Performed, so each such frame resets the
            // multiplier to 1 and rewrites the animator value; the flag is cleared again before
            // Update returns.
            if (m_InputSpeedChange.action.phase == UnityEngine.InputSystem.InputActionPhase.Performed && !_shiftIsPressed) // Shift button is pressed use Hold
            {
                _shiftIsPressed = true;
                StopRunning();
                _shiftIsPressed = false;
            }
        }

        public override void AbilityStopped(bool force)
        {
            base.AbilityStopped(force);
            _isActive = false;
        }

        public void SpeedChangeInputPerformed(UnityEngine.InputSystem.InputAction.CallbackContext obj)
        {
            // A callback that is not canceled starts running only when the flag is down; a
            // canceled one stops running with the flag raised for the duration of the stop.
            if (obj.canceled == false && _shiftIsPressed == false)
            {
                StartRunning();
            }
            else if (obj.canceled)
            {
                _shiftIsPressed = true;
                StopRunning();
                _shiftIsPressed = false;
            }
        }

        public void OnInputSpeedChangeRelease(UnityEngine.InputSystem.InputAction.CallbackContext obj) // Key up
        {
            // A canceled release counts as a tap stop only within TAP_DURATION of the last
            // StartRunning; a later release leaves the multiplier as it is, and a quick release
            // with the flag already raised only lowers it.
            if (obj.canceled == true && _shiftIsPressed == false && Time.time - _startTime < TAP_DURATION)
            {
                StopRunning();
            }
            else if (_shiftIsPressed == true && Time.time - _startTime < TAP_DURATION)
            {
                _shiftIsPressed = false; // Reset _shiftIsPressed to false if key released quickly
            }
        }

        public void StartRunning()
        {
            _startTime = Time.time;
            // StopRunning undoes this by setting 1, not by restoring the value that was there
            // before.
            m_CharacterLocomotion.TrySetMovementMultiplier(SpeedChangeMultiplier);
            ChangeActiveState(true);
        }

        public void StopRunning()
        {
            m_CharacterLocomotion.TrySetMovementMultiplier(1f);
            ChangeActiveState(false);
        }

        public void ChangeActiveState(bool active)
        {
            _isActive = active;
            // Writes 0 to the SpeedChange float when active and m_SpeedParameterValue when
            // inactive.
            m_Animator.SetFloatIDValue(m_CharacterLocomotion.HashID.SpeedChange, active ? 0f : m_SpeedParameterValue);
        }
    }
}
