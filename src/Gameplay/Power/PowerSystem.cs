/*
 * Acts as the root of the power tree. It sums the PowerProvided of its registered providers,
 * counts the drains of its directly connected propagators, and switches itself off when use
 * outgrows supply. Its IsOn switch runs ApplyPowerSwitch as the check on each change, which calls
 * PowerOn or Shutdown. PowerStateChanged runs as the reaction, firing the refresh action and the
 * powered-on or powered-off Unity event. PowerOn then reopens each propagator and makes it
 * recheck, while Shutdown switches every drain off. Photon syncs the on state.
 */
#region

using System;
using System.Collections.Generic;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Central Propagator which acts as core for power calculations
    /// </summary>
    public partial class PowerSystem : PowerDistributor, IPunObservable, ISpacecraftSystem, IStatCollectionHolder, ITaggable
    {
        /// <summary>
        /// Each event starts with an empty handler, so it can be invoked without a null check, as
        /// OnShutdown is in Shutdown.
        /// </summary>
        public event Action<PowerDrain, IPowerDrainUser> OnDrainUserAttached = delegate { };
        public event Action<PowerDrain, IPowerDrainUser> OnDrainUserRemoved = delegate { };
        public event Action<PowerPropagator, PowerDrain> OnDrainAttached = delegate { };
        public event Action<PowerPropagator, PowerDrain> OnDrainRemoved = delegate { };

        public event Action OnShutdown = delegate { };
        /// <summary>
        ///     This is used to trigger updates in attached power propagators and drains in case of a significant event
        ///     such as:
        ///     - subsystem slowing down due to external forces/etc
        ///     - subsystem speeding up where power need lowered
        /// </summary>
        public Action OnPowerStateRefresh;

        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        [SerializeField] public CsTag[] csTags;
        public CsTag[] CsTags => csTags;
        public StatTagCollection statCollection;

        /// <summary>
        ///     all providers registered to this system
        /// </summary>
        public List<PowerProvider> Providers = new List<PowerProvider>();

        #endregion

        #region Methods

        [SerializeField] public UnityEvent onPoweredOn;
        [SerializeField] public UnityEvent onPoweredOff;

        public Transform HolderTransform => transform;
        public StatTagCollection Stats => statCollection;

        public virtual bool AllowsOverload => false;

        /// <summary>
        /// How far the system is overloaded; none for a system that cannot overload.
        /// </summary>
        public virtual int OverloadVal => 0;

        public virtual void Awake()
        {
            IsOn.Register(ApplyPowerSwitch);
            IsOn.ReactToChange(PowerStateChanged);
            if(statCollection == null)
                statCollection = new StatTagCollection();
        }

        public virtual void Start()
        {
        }

        public void PowerStateChanged(bool isOn)
        {
            OnPowerStateRefresh?.Invoke();
            if (isOn)
                onPoweredOn.Invoke();
            else
                onPoweredOff.Invoke();

        }

        public int GetPositivePowerModifiersValue()
        {
            if (!IsOn.Get()) return 0;

            int totalAvailablePower = 0;
            // Sums every registered provider's current value; with providers at 40 and 25 the
            // total is 65. An off system reports 0.
            foreach (var provider in Providers)
            {
                totalAvailablePower += provider.PowerProvided.Value;
            }

            return totalAvailablePower;
        }

        public int GetUncappedPowerValue()
        {
            if (!IsOn.Get()) return 0;

            int totalAvailablePower = GetPositivePowerModifiersValue();

            return totalAvailablePower;
        }

        #endregion

        #region Control & Setup

        public bool ValidatePowerSwitch(bool oldVal, bool newVal)
        {
            if (newVal == oldVal)
                return true;
            return true;
        }

        /// <summary>
        /// As the IsOn check, this runs before the new value is stored, which is why PowerOn defers
        /// its work until the system counts as on.
        /// </summary>
        public bool ApplyPowerSwitch(bool oldVal, bool newVal)
        {
            if (newVal == oldVal) 
                return true;
            if (newVal)
                PowerOn();
            else
                Shutdown();
            return true;
        }

        [PunRPC]
        public void RequestPowerChange(bool newVal)
        {
            IsOn.Set(newVal);
        }

        public void Reset()
        {
        }

        #endregion

        #region Power Providers

        public void ConnectProvider(PowerProvider powerProvider)
        {
            Providers.Add(powerProvider);
            if (IsOn.Get())
                PowerGenerated();
        }

        public void DisconnectProvider(PowerProvider powerProvider)
        {
            // Unknown providers are ignored. Losing a provider can push use above supply, so a
            // running system rechecks.
            if (!Providers.Contains(powerProvider))
                return;
            Providers.Remove(powerProvider);
            if (IsOn.Get())
                CheckPowerState();
        }

        #endregion

        #region Propagators

        public override void ConnectPropagator(PowerPropagator powerDistributor)
        {
            if (Propagators.Contains(powerDistributor))
                return;
            // The propagator is added before ConnectToPowerSystem calls back into this method, so
            // the Contains check stops the loop.
            Propagators.Add(powerDistributor);
            powerDistributor.ConnectToPowerSystem(this);
        }

        public override void DisconnectPropagator(PowerPropagator powerDistributor)
        {
            Propagators.Remove(powerDistributor);
            // The propagator is detached first, then each of its drains that is on is switched
            // off.
            powerDistributor.ConnectedToSystem = null;
            foreach (var drain in powerDistributor.GetLocalDrains())
            {
                if (drain.IsOn.Get())
                    drain.IsOn.Set(false, true);
            }
        }

        #endregion

        #region PowerCalculation

        /// <summary>
        ///     Triggers a check if power system is still able to run its current power distribution
        /// </summary>
        public override void CheckPowerState()
        {
            // This can only keep or drop the on state, never switch it on. With 50 supplied and 60
            // used the result is false, which runs Shutdown through ApplyPowerSwitch.
            IsOn.Set(IsOn.Get() && GetUncappedPowerValue() >= PowerUsed());
        }

        public override void ChildStateUpdated()
        {
        }

        public override bool IsPowered()
        {
            return IsOn.Get();
        }

        public override int PowerGenerated()
        {
            int finalPower = GetUncappedPowerValue();

            // Clamps a negative sum to 0, so providers with negative values never make the system
            // report negative output.
            if (finalPower < 0)
                finalPower = 0;
            return finalPower;
        }

        public override int PowerUsed()
        {
            // An off system reports no use, even if some drains are still marked on.
            if (!IsOn.Get())
                return 0;
            int powerUsed = GetAllDrains().ValueOfDrainsUsingPower();
            int extraUsage = ExtraPowerUsage();
            powerUsed += extraUsage;
            return powerUsed;
        }

        public override int ExtraPowerUsage()
        {
            return 0;
        }

        public override bool IsPowerUsedValid()
        {
            int powerUsed = PowerUsed();
            return PowerGenerated() >= powerUsed;
        }

        public override PowerSystem PowerSystemRoot()
        {
            return this;
        }

        public override bool HasEnoughPower(int powerWanted)
        {
            // Example: 100 supplied, 70 used and 20 wanted gives 100 >= 90, so the result is true.
            // With 40 wanted it is 110 and the result is false.
            return ((GetPositivePowerModifiersValue() >= PowerUsed() + powerWanted));
        }

        #endregion

        public List<PowerDrain> GetAllDrains()
        {
            List<PowerDrain> drains = new List<PowerDrain>();
            // Collects only the local drains of propagators attached directly to this system, into
            // a new list on each call.
            foreach (var propagator in Propagators)
            {
                drains.AddRange(propagator.GetLocalDrains());
            }

            return drains;
        }

        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsReading)
            {
                // After IsOn is set from the stream, PowerOn or Shutdown also runs directly. The
                // receiving side therefore applies the state even when ApplyPowerSwitch saw no
                // change.
                IsOn.Set((bool) stream.ReceiveNext());
                if (IsOn.Get())
                    PowerOn();
                else
                    Shutdown();
            }
            else
            {
                stream.SendNext(IsOn.Get());
            }
        }

        /// <summary>
        ///     Turns off all connected drains and notifies listeners of the shutdown
        /// </summary>
        public void Shutdown()
        {
            // Iterates the fresh list from GetAllDrains, so changes to the propagators' drain
            // lists during the loop do not disturb it.
            foreach (var drain in GetAllDrains())
            {
                if (drain.IsOn.Get())
                    drain.IsOn.Set(false);
            }

            OnShutdown();
        }

        /// <summary>
        ///     Sets local state accordingly when powering on
        /// </summary>
        public void PowerOn()
        {
            PowerGenerated();
            if (!IsOn.Get())
            {
                // Called while the switch to on is validated: the conduits are checked once the
                // system counts as on.
                Action<bool> onceOn = null;
                // The reaction unregisters itself before calling PowerOn again, so it fires only
                // once. It does nothing if the change turned out to be to off.
                onceOn = isOn =>
                {
                    IsOn.UnregisterReaction(onceOn);
                    if (isOn)
                        PowerOn();
                };
                IsOn.ReactToChange(onceOn);
                return;
            }

            // The system first checks it can carry its current use. It then releases each
            // propagator's IsPassingPower delay and lets the propagator decide its own state.
            CheckPowerState();
            foreach (var propagator in Propagators)
            {
                propagator.IsPassingPower.DelayActions = false;
                propagator.CheckPowerState();
            }
        }

        public void UpdatePowerState(bool setToOn)
        {
            IsOn.Set(setToOn);
        }

        public virtual int AvailablePower()
        {
            // The result may be negative: 80 supplied and 95 used gives -15.
            return GetUncappedPowerValue() - PowerUsed();
        }

        public void DrainUserAttached(PowerDrain drain, IPowerDrainUser user)
        {
            OnDrainUserAttached(drain, user);
        }

        public void DrainUserRemoved(PowerDrain drain, IPowerDrainUser user)
        {
            OnDrainUserRemoved(drain, user);
            
        }

        public void DrainAttached(PowerPropagator propagator, PowerDrain drain)
        {
            OnDrainAttached(propagator, drain);
            
        }

        public void DrainRemoved(PowerPropagator propagator, PowerDrain drain)
        {
            OnDrainRemoved(propagator, drain);
            
        }

        #region Debugging

        public override string ToString()
        {
            string text = "";
            text += "id: " + gameObject.GetInstanceID() + " - ";
            text += "isOn: " + IsOn.Get() + " - ";
            text += "PowerGenerated: " + PowerGenerated() + " - ";
            text += "PowerUsed: " + PowerUsed() + " - ";
            return text;
        }

        #endregion
    }
}
