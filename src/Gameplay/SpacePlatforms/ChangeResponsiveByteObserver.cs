/*
 * Base for components driven by a shared byte value and gated by an optional boolean blocker. It
 * resolves both references once, subscribes UpdateAvailability to the blocker and UpdateState to
 * the byte, and on Start runs both once so the visuals match the present values. Unlike the
 * boolean observer, it listens to the blocker as well, so unblocking alone can refresh a subclass.
 */
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Dynamically Initializes References to ChangeResponsiveValues in Scenes at Runtime.
    /// </summary>
    public abstract class ChangeResponsiveByteObserver : MonoBehaviour
    {
        public MemberReference<ChangeResponsiveByte> ObservedValue;
        public MemberReference<ChangeResponsiveBool> AvailabilityBlocker;
        [SerializeField] [BoolToggleButtons("Block when True", "Block when False")]
        public bool inverseBlocking = false;

        public bool _initialized = false;

        public abstract void UpdateState(byte b);

        public abstract void UpdateAvailability(bool b);

        /// <summary>
        /// By precedence the last term is (!inverseBlocking) == Value, so inverseBlocking false
        /// blocks on a true blocker and true blocks on a false one. An unassigned or invalid
        /// blocker never blocks.
        /// </summary>
        public virtual bool isBlocked => AvailabilityBlocker.isAssigned && AvailabilityBlocker.isValid && !inverseBlocking == AvailabilityBlocker.Value;

        public virtual void Awake()
        {
            #region DynamicInitializationCheck
            if (_initialized == false)
            {
                CheckDynamicInitialization();
            }
            #endregion
        }

        public void Start()
        {
            if (!_initialized)
            {
                CheckDynamicInitialization();
            }
            AvailabilityBlocker.OnValueChange += UpdateAvailability;
            ObservedValue.OnValueChange += UpdateState;
            
            // The subclasses in this namespace ignore the argument and read isBlocked instead.
            // Availability runs before the state, so a blocked object takes its blocked look
            // before UpdateState checks isBlocked again.
            UpdateAvailability(true);
            UpdateState(ObservedValue.Value);
        }

        private void OnDestroy()
        {
            AvailabilityBlocker.OnValueChange -= UpdateAvailability;
            ObservedValue.OnValueChange -= UpdateState;
        }

        public void CheckDynamicInitialization()
        {
            if (!_initialized)
            {
                InitializeChangeResponsiveBytes(ObservedValue, AvailabilityBlocker);
            }
        }

        public virtual void InitializeChangeResponsiveBytes(ChangeResponsiveByte stateIndicatingVar,
            ChangeResponsiveBool availabilityIndicatingVar = null)
        {
            ObservedValue.SilentSet(stateIndicatingVar, false);
            if (availabilityIndicatingVar != null)
            {
                AvailabilityBlocker.SilentSet(availabilityIndicatingVar);
            }

            _initialized = true;
        }
    }
}
