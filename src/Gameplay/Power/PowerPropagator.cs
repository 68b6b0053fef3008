/*
 * Forms the middle layer of the power tree. A propagator hangs under a PowerSystem or another
 * propagator through ConnectedToSystem, owns a list of drains, and passes its parent's power on
 * while its own IsOn is true. CheckPowerState decides IsOn from whether the parent receives power
 * and whether current use fits the parent's output. Switching off runs ChangePowerState, which
 * turns every drain off and tells the parent; switching on reaches drains and child propagators
 * through UpdateChildElementPowerState. Use changes travel upward through ChildStateUpdated, and
 * Photon syncs IsOn and IsPassingPower.
 */
#region

using System.Collections.Generic;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Distribution unit which is subsidiary to a PowerSystem.
    ///     Being it a child to a PowerSystem makes it able to establish power.
    /// </summary>
    public class PowerPropagator : PowerDistributor, IPunObservable
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        public PowerDistributor ConnectedToSystem;
        public List<PowerDrain> Drains = new List<PowerDrain>();

        /// <summary>
        /// ChildStateUpdated sets this from whether use fits. It is cleared whenever the propagator
        /// goes off.
        /// </summary>
        public ChangeResponsiveBool IsPassingPower = new ChangeResponsiveBool();

        /// <summary>
        ///     When true then this element starts as is and doesn't need to receive a power connection to be online
        /// </summary>
        public bool IsAlwaysOnline;


        #endregion

        #region Methods

        /// <summary>
        /// DelayActions starts true and is released by ChangePowerState when the propagator
        /// switches on.
        /// </summary>
        public void Awake()
        {
            if (ConnectedToSystem != null)
                ConnectedToSystem.ConnectPropagator(this);
            IsOn.Register(ChangePowerState);
            IsOn.ReactToChange(UpdateChildElementPowerState);
            IsOn.DelayActions = true;
        }


        public void OnDestroy()
        {
            // Iterates a copy because each DisconnectFromPowerSystem calls RemoveDrain, which
            // removes from Drains. Changing the list while enumerating it would throw.
            foreach (var drain in new List<PowerDrain>(Drains))
            {
                drain.DisconnectFromPowerSystem();
            }
            if (ConnectedToSystem != null)
                ConnectedToSystem.DisconnectPropagator(this);
            IsOn.UnregisterReaction(UpdateChildElementPowerState);
        }

        public void UpdateChildState(bool isOn)
        {
            if (IsOn.Get() == isOn)
                return;
            IsOn.Set(isOn);
            if (!isOn)
                IsPassingPower.Reset();
        }

        #endregion

        #region Checks

        public bool ValidatePowerTurnOn(bool oldVal, bool newVal)
        {
            return newVal && ConnectedToSystem != null && ConnectedToSystem.IsPowered();
        }

        #endregion

        #region Air

        /// <summary>
        ///     puts the PowerPropagator to IsOn == false and Reacts:
        ///     - propagates power:
        ///     --efforts to turn off all drains
        ///     --sets IsPowered to false
        /// </summary>
        public bool ChangePowerState(bool oldVal, bool newVal)
        {
            // The delay flag tracks the new state: released when switching on, set when switching
            // off.
            IsOn.DelayActions = !newVal;
            if (newVal)
                return true;
            if (Drains != null)
            {
                // Each drain's own condition and reactions run as it is switched off, before the
                // parent is told that use has fallen.
                foreach (var drain in Drains)
                {
                    if (drain != null && drain.IsOn.Get())
                        drain.IsOn.Set(false);
                }
                ConnectedToSystem.ChildStateUpdated();
            }

            IsPassingPower.Set(false);
            return true;
        }

        #endregion

        #region PowerDistribution

        [PunRPC]
        public void RequestSetPowerState(bool setToOn)
        {
            if (IsOn.Get() == setToOn)
                return;
            IsOn.Set(setToOn);
        }

        public bool CanTurnOn()
        {
            // Only a propagator that is not always online follows its parent's power; an
            // always-online one returns false here.
            if (!IsAlwaysOnline)
                return ConnectedToSystem.IsPowered();
            return false;
        }

        public void ConnectToPowerSystem(PowerSystem system)
        {
            ConnectedToSystem = system;
            ConnectedToSystem.ConnectPropagator(this);
        }

        public void ConnectToDistributor(PowerDistributor distributor)
        {
            ConnectedToSystem = distributor;
            ConnectedToSystem.ConnectPropagator(this);
        }

        public override void CheckPowerState()
        {
            if (IsAlwaysOnline)
                return;
            // Delays IsPassingPower reactions during the check. PowerSystem.PowerOn is where this
            // flag is set false again.
            IsPassingPower.DelayActions = true;
            // HasEnoughPower(0) asks whether current use alone fits. With 40 used and the parent
            // generating 60, 40 <= 60 passes; with 70 used it fails and the propagator goes off.
            if (ConnectedToSystem.IsReceivingPower() && HasEnoughPower(0))
            {
                if (!IsOn.Get() && (CanTurnOn()))
                    IsOn.Set(true);
            }
            else
            {
                // If the propagator is already off, only IsPassingPower is reset, so the off
                // reactions do not run a second time.
                if (IsOn.Get())
                    IsOn.Set(false);
                else
                    IsPassingPower.Reset();
            }
        }

        

        public override bool HasEnoughPower(int powerWanted)
        {
            // Compares this propagator's use plus the request with its parent's output; siblings'
            // use is not subtracted. Example: 40 used, 30 wanted and the parent generating 60
            // gives 70 > 60, so the result is false.
            return PowerUsed() + powerWanted <= ConnectedToSystem.PowerGenerated();
        }
        #endregion

        #region Drains

        /// <summary>
        ///     Connects a drain to this Propagator
        ///     triggers power state update for itself and the drain
        ///     triggers a power state update for all existing drains
        /// </summary>
        /// <param name="powerDrain"></param>
        /// <returns></returns>
        public bool ConnectDrain(PowerDrain powerDrain)
        {
            if (Drains.Contains(powerDrain))
                return false;
            Drains.Add(powerDrain);
            powerDrain.Propagator = this;
            // Only a drain that is already on and fits needs follow-up. A propagator not receiving
            // power rechecks itself; otherwise the drain is turned on, or the parent is told that
            // use changed.
            if (powerDrain.IsOn.Get() && HasEnoughPower(powerDrain.PowerWanted.Value))
            {
                if (!IsReceivingPower())
                    CheckPowerState();
                else if (CanTurnOn() && IsOn.Get() && !powerDrain.IsOn.Get())
                {
                    TurnOnDrain(powerDrain);
                }
                else
                {
                    ConnectedToSystem.ChildStateUpdated();
                }
            }

            return true;
        }

        /// <summary>
        ///     Removes a drain from this PowerDistributor
        ///     triggers power state update for itself and the drain
        ///     triggers a power state update for all existing drains
        /// </summary>
        /// <param name="powerDrain"></param>
        /// <returns></returns>
        public bool RemoveDrain(PowerDrain powerDrain)
        {
            // Returns false for a drain not in the list. Otherwise the propagator rechecks itself
            // when its parent has power, or just reports the smaller use upward.
            if (!Drains.Remove(powerDrain))
                return false;
            powerDrain.Propagator = null;
            if (ConnectedToSystem.IsReceivingPower())
                CheckPowerState();
            else
                ConnectedToSystem.ChildStateUpdated();

            return true;
        }

        public void TurnOnDrain(PowerDrain drain)
        {
            drain.IsOn.Set(true);
        }

        public List<PowerDrain> GetLocalDrains()
        {
            return Drains;
        }

        #endregion

        public override void ConnectPropagator(PowerPropagator powerDistributor)
        {
            // Adding before calling ConnectToDistributor matters: that call connects back into
            // this method, and the Contains check ends the loop.
            if (Propagators.Contains(powerDistributor))
                return;
            Propagators.Add(powerDistributor);
            powerDistributor.ConnectToDistributor(this);
            if (powerDistributor.ConnectedToSystem != null)
                return;
            if (!IsPowered() || IsPowerUsedValid())
                return;
            if (HasEnoughPower(powerDistributor.PowerUsed()))
            {
                powerDistributor.CheckPowerState();
            }
        }

        public override void DisconnectPropagator(PowerPropagator powerDistributor)
        {
            Propagators.Remove(powerDistributor);
            if (powerDistributor.ConnectedToSystem == this)
                powerDistributor.ConnectedToSystem = null;
            bool hasEnoughPower = (!HasEnoughPower(ConnectedToSystem.PowerGenerated()));
            if (!IsPowered() && IsPowerUsedValid() && powerDistributor.ConnectedToSystem == null && hasEnoughPower)
            {
                powerDistributor.CheckPowerState();
            }

            // Every drain of the removed propagator is switched off, whatever the checks above
            // decided.
            foreach (var drain in powerDistributor.GetLocalDrains())
            {
                drain.IsOn.Set(false);
            }
        }

        public override void ChildStateUpdated()
        {
            // Example: with 30 used and 100 generated, realPowerNeeded is -70, so HasEnoughPower
            // tests 30 - 70 = -40 against the parent's output. The call then travels up the chain
            // until it reaches a PowerSystem, whose ChildStateUpdated does nothing.
            int powerUsed = PowerUsed();
            int realPowerNeeded = powerUsed - PowerGenerated();
            if (HasEnoughPower(realPowerNeeded))
                IsPassingPower.Set(true);
            else
                IsPassingPower.Set(false);
            if (ConnectedToSystem != null)
            {
                ConnectedToSystem.ChildStateUpdated();
            }
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override bool IsPowered()
        {
            // && binds tighter than ||, so an always-online propagator counts as powered on its
            // own. Others need a parent, a powered parent, and their own IsOn.
            return IsAlwaysOnline || ConnectedToSystem != null && ConnectedToSystem.IsPowered() && IsOn.Get();
        }

        public override int PowerUsed()
        {
            int powerUsed = GetLocalDrains().ValueOfDrainsUsingPower();

            int extraPower = ExtraPowerUsage();
            powerUsed += extraPower;
            return powerUsed;
        }

        /// <summary>
        /// Runs as the IsOn reaction and acts only while the propagator is on. It pushes the state
        /// into local drains first, then into each child propagator through UpdateChildState.
        /// </summary>
        public override void UpdateChildElementPowerState(bool isOn)
        {
            if (!IsOn.Get())
                return;
            GetLocalDrains().SetDrainsToPowerState(isOn);
            foreach (var propagator in Propagators)
            {
                propagator.UpdateChildState(isOn);
            }
        }

        public override int PowerGenerated()
        {
            // An off propagator passes on nothing; an on one passes on its parent's whole output.
            return IsOn.Get() ? ConnectedToSystem.PowerGenerated() : 0;
        }

        public override int ExtraPowerUsage()
        {
            return 0;
        }
        public override bool IsPowerUsedValid()
        {
            // Each drain is tested as if being switched to its current state. A drain that is off
            // therefore fails ValidatePowerTurnOn and makes the result false.
            foreach (var drain in Drains)
            {
                if (!drain.ValidatePowerTurnOn(!drain.IsOn.Get(), drain.IsOn.Get()))
                    return false;
            }

            return true;
        }

        public override PowerSystem PowerSystemRoot()
        {
            // Walks up the parents to the PowerSystem, returning null once a link is missing.
            if (ConnectedToSystem == null)
                return null;
            return ConnectedToSystem.PowerSystemRoot();
        }

        public override string ToString()
        {
            string text = "";
            text += "id: " + gameObject.GetInstanceID() + " - ";
            text += "isOn: " + IsOn.Get() + " - ";
            text += "PowerUsed: " + PowerUsed() + " - ";
            text += "PowerPassedOn: " + IsPassingPower.Get() + " - ";
            return text;
        }

        #region Network

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Reads must keep the write order: IsOn first, then IsPassingPower.
            if (stream.IsReading)
            {
                IsOn.Set((bool) stream.ReceiveNext());
                IsPassingPower.Set((bool) stream.ReceiveNext());
            }
            else
            {
                stream.SendNext(IsOn.Get());
                stream.SendNext(IsPassingPower.Get());
            }
        }

        #endregion
    }
}
