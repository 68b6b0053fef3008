/*
 * Gates the breaker's on/off switch through an outside callback. Once a change goes through, it
 * passes the new state to the breaker's power system and lights its diode to match. Awake wires
 * IsOn to ChangePowerState as the check a change must pass, and to OnPowerStateChange as the
 * reaction afterwards. PowerBreakerStatusChangeRequest should therefore be assigned before any
 * switch, or every real change is answered false.
 */
#region

using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Breaker which can be separately connected to a PowerSource and let it control the Breaker.
    /// </summary>
    public partial class PowerBreaker : MonoBehaviourPun
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        [SerializeField] public UnityEvent OnBreakerBusted;

        public ChangeResponsiveBool IsOn = new ChangeResponsiveBool();

        /// <summary>
        /// Raised with the new state whenever the breaker is switched on or off.
        /// </summary>
        public event System.Action<bool> OnToggledChange
        {
            // Subscribers are stored as IsOn reactions, so they run on the same changes as
            // OnPowerStateChange.
            add => IsOn.ReactToChange(value);
            remove => IsOn.UnregisterReaction(value);
        }

        /// <summary>
        /// Its arguments are this breaker, the old state and the requested state, and its result is
        /// what ChangePowerState answers.
        /// </summary>
        public System.Func<PowerBreaker, bool, bool, bool> PowerBreakerStatusChangeRequest;

        public SYSALIN.Client.Ship.Views.Diode breakerDiode;

        /// <summary>
        ///     PowerSystem this breaker belongs to
        /// </summary>
        public ProtectedPowerSystem PowerSystem;

        #endregion

        #region Properties
        public SYSALIN.Client.Ship.Views.Diode BreakerDiode
        {
            get => breakerDiode;
            set => breakerDiode = value;
        }

        #endregion }

        #region Methods

        public void Awake()
        {
            IsOn.Register(ChangePowerState);
            IsOn.ReactToChange(OnPowerStateChange);

        }

        public void OnPowerStateChange(bool isOn)
        {
            PowerSystem.UpdateChildPowerState(isOn);
            BreakerDiode.On = isOn;
          
        }

        /// <summary>
        /// A request for the current state is always accepted. Otherwise the answer is false when
        /// no handler is assigned, and the handler's own result when one is.
        /// </summary>
        public bool ChangePowerState(bool oldVal, bool newVal)
        {
            if (oldVal == newVal)
                return true;
            if (PowerBreakerStatusChangeRequest == null)
                return false;
            if (PowerBreakerStatusChangeRequest(this, oldVal, newVal))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
