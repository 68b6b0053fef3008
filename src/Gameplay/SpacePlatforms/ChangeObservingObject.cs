/*
 * Base for components that react to a shared boolean. It resolves the observed flag and an
 * optional blocker reference once, subscribes the virtual UpdateState to the flag, and pushes the
 * current value on Start so subclasses begin in the right state. Subclasses override UpdateState
 * and consult isBlocked themselves.
 */
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Dynamically Initializes References to ChangeResponsiveValues in Scenes at Runtime.
    /// </summary>
    public abstract class ChangeObservingObject : MonoBehaviour
    {
        public MemberReference<ChangeResponsiveBool> ObservedValue;
        public MemberReference<ChangeResponsiveBool> AvailabilityBlocker;
        [SerializeField] [BoolToggleButtons("Block when True", "Block when False")]
        public bool inverseBlocking = false;

        public bool _initialized = false;

        public virtual void UpdateState(bool b) { }
        /// <summary>
        /// By operator precedence the last term is (!inverseBlocking) == Value. With
        /// inverseBlocking false the object is blocked when the blocker is true; with it true, when
        /// the blocker is false. An unassigned or invalid blocker never blocks.
        /// </summary>
        public bool isBlocked => AvailabilityBlocker.isAssigned && AvailabilityBlocker.isValid && !inverseBlocking == AvailabilityBlocker.Value;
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
            // The matching unsubscribe happens in OnDestroy.
            ObservedValue.OnValueChange += UpdateState;
            
            // Runs after subscribing, so targets match the current value even if it never changes.
            UpdateState(ObservedValue.Value);
        }

        private void OnDestroy()
        {
            ObservedValue.OnValueChange -= UpdateState;
        }

        public void CheckDynamicInitialization()
        {
            if (!_initialized)
            {
                InitializeChangeResponsiveBools(ObservedValue, AvailabilityBlocker);
            }
        }

        public virtual void InitializeChangeResponsiveBools(ChangeResponsiveBool stateIndicatingVar,
            ChangeResponsiveBool availabilityIndicatingVar = null)
        {
            ObservedValue.SilentSet(stateIndicatingVar, setBack:false);
            // Without a blocker argument, AvailabilityBlocker keeps whatever it held.
            if (availabilityIndicatingVar != null)
            {
                AvailabilityBlocker.SilentSet(availabilityIndicatingVar);
            }

            _initialized = true;
        }
    }
}
