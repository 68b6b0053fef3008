/*
 * Base for components that switch interaction modes on the local player's shared interaction
 * state. Each handler declares flag masks of the modes it disables and the modes it requires.
 * Setting Active routes through SetModeActive, which decides whether the masks apply, locks or
 * unlocks disabledModes minus requiredModes, activates the required modes and finally calls the
 * subclass hook ToggleMode. Subscriptions collected in _listeners are released in OnDestroy.
 */
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.VFX;

namespace SYSALIN.Client.Player.Interactions
{
    public abstract class AbstractInteractionHandler : MonoBehaviour
    {
        [SerializeField]
        [Utils.EnumFlags]
        public InteractionMode disabledModes;

        [SerializeField]
        [Utils.EnumFlags]
        public InteractionMode requiredModes;

        /// <summary>
        /// Subclasses add their subscriptions here so OnDestroy can drop them all at once.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public bool _active;

        public bool Active
        {
            get => _active;
            set
            {
                _active = value;
                SetModeActive(value);
            }
        }

        public InteractionMode DisabledModes => disabledModes;
        public InteractionMode RequiredModes => requiredModes;

        public virtual void Start()
        {
            // Only handlers that also implement IInteractionModeHandler register their required
            // modes at start.
            if (this is IInteractionModeHandler) LocalPlayer.Instance.InteractionState.UpdateInteractionMode(requiredModes, true);
        }
        public virtual void ToggleMode(bool active)
        {
        }
        public virtual void OnDestroy()
        {
            _listeners.UnsubscribeAll();
        }
        
        public void SetModeActive(bool active)
        {
            // A disabled component or a missing object leaves the shared state untouched.
            if (!enabled || gameObject == null) return;
            var mask = (disabledModes & ~requiredModes);
            var mask2 = (device: mask, active: active);

            const InteractionMode ApartmentMode = InteractionMode.Apartment;
            const InteractionMode ShipMode = InteractionMode.Ship;

            // Ignore non-applicable masks unless apartment mode, which needs to handled like nothing else and always update too
            if (!(mask2.device is 0 && mask2.active) && !(disabledModes is ApartmentMode || disabledModes is ShipMode) || (!active && disabledModes is ApartmentMode)) return;

            const InteractionMode apartment = InteractionMode.ApartmentActive;
            const InteractionMode ship = InteractionMode.ShipActive;

            var state = LocalPlayer.Instance.InteractionState;
            switch (active)
            {
                case true:
                    // When this handler disables exactly ApartmentActive or ShipActive, whichever
                    // of those two is currently the whole active mask is cleared first. Any other
                    // active mask passes 0.
                    if (disabledModes is apartment or ship)
                        state.DeactivateMode(state.ActiveModes is apartment or ship ? state.ActiveModes == apartment ? apartment : ship : 0);

                    state.UnlockMode((disabledModes & ~requiredModes));
                    // Assigns the backing field rather than Active, so SetModeActive is not
                    // entered again.
                    ToggleMode(_active = true);
                    break;

                case false:
                    // Activates requiredModes, except that a handler whose masks are both
                    // ApartmentActive activates ShipActive, and one whose masks are both
                    // ShipActive activates Apartment.
                    state.ActivateMode((disabledModes == apartment && requiredModes is apartment) ? ship : (disabledModes == ship && requiredModes is ship) ? InteractionMode.Apartment : requiredModes);
                    state.LockMode(disabledModes & ~requiredModes);
                    ToggleMode(_active = false);
                    break;

                default:
                    state.ActivateMode((disabledModes == apartment && requiredModes is apartment) ? ship : (disabledModes == ship && requiredModes is ship) ? InteractionMode.Apartment : requiredModes);
                    state.UnlockMode(disabledModes & ~requiredModes);
                    ToggleMode(_active = true);
                    break;
            }
        }
    }
}
