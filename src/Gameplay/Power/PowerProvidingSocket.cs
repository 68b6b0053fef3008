/*
 * Lets a socket feed the power of a carried object into the PowerProvider it belongs to. On Awake
 * the socket's IntModifier is added to that provider's PowerProvided. When a carryable with its
 * own PowerProvider is put in, that provider's PowerProvided becomes the modifier's source. Taking
 * the carryable out removes the source and blocks the carried provider again. isProvidingPower
 * decides whether a newly placed provider is unblocked.
 */
#region

using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using Gameplay.Utilities;
using UnityEngine;

#endregion

namespace Gameplay.Power
{
    public class PowerProvidingSocket : CarryablesSocket
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        public IntModifier PowerProvided;

        public IModifierSource powerProvisionHook;

        public PowerProvider ConnectedProvider;

        public bool isProvidingPower;

        #endregion

        #region Methods

        public override void Awake()
        {
            base.Awake();
            WaitUntilInitialized();
        }

        public override void Start()
        {
            base.Start();
        }

        public override void OnEnable()
        {
            base.OnEnable();
        }

        public override void OnDisable()
        {
            base.OnDisable();
        }

        #endregion

        #region Interactions

        /// <summary>
        /// Adds the socket's power to the provider it is part of (on it or above it), and follows
        /// the carryables put into and taken out of the socket from now on, once each.
        /// </summary>
        public void WaitUntilInitialized()
        {
            var provider = GetComponentInParent<PowerProvider>();
            if (provider != null)
                powerProvisionHook = provider.PowerProvided.AddModifier(PowerProvided);
            // Removing each handler before adding it keeps exactly one subscription, even when
            // this runs more than once.
            OnAcquireCarryable -= OnCarryableAcquired;
            OnAcquireCarryable += OnCarryableAcquired;
            OnRemoveCarryable -= OnCarryableRemoved;
            OnRemoveCarryable += OnCarryableRemoved;
        }

        public void OnCarryableAcquired(ICarrier carrier, CarryableObject acquiredCarryable, ICarrier previousCarrier)
        {
            if (acquiredCarryable == null)
                return;
            ConnectedProvider = acquiredCarryable.GetComponent<PowerProvider>();
            if (ConnectedProvider == null)
                return;
            PowerProvided.SetSource(ConnectedProvider.PowerProvided);
            // The block is only lifted here, never set, so a provider placed while the socket is
            // not providing keeps its own flag.
            if (isProvidingPower)
                ConnectedProvider.SetPowerProvidedExternallyBlocked(false);
        }

        public void OnCarryableRemoved(ICarrier carrier, CarryableObject removedCarryable)
        {
            if (ConnectedProvider != null)
            {
                ConnectedProvider.SetPowerProvidedExternallyBlocked(true);
                PowerProvided.RemoveSource();
                ConnectedProvider = null;
            }
        }

        #endregion

        #region PowerControl

        public void TogglePowerProvide(bool shouldProvidePower)
        {
            // The flag is stored for later insertions and applied at once to any provider already
            // in the socket.
            isProvidingPower = shouldProvidePower;
            if (ConnectedProvider != null)
                ConnectedProvider.SetPowerProvidedExternallyBlocked(!shouldProvidePower);
        }

        #endregion
    }
}
