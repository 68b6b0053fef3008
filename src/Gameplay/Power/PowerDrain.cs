/*
 * Models a device's draw on the power tree. A drain asks its PowerPropagator for PowerWanted units
 * and counts towards that propagator's use only while IsOn is true. Every change of IsOn passes
 * ChangePowerState, which in auto mode accepts switching on only when the propagator has room, and
 * then makes the propagator recheck its state. The hooks are added in OnEnable and removed in
 * OnDisable and OnDestroy, and Photon keeps IsOn and PowerWanted in step across clients.
 */
#region

using Code.Utilities.Attributes;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Component which consumes power from the network.
    /// </summary>
    public partial class PowerDrain : MonoBehaviourPun, IPunObservable
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        [FormerlySerializedAs("Distributor")] public PowerPropagator Propagator;

        public IPowerDrainUser DrainUser;
        public ModifiableInt PowerWanted;
        [SerializeField] public int minPowerWanted = 0;

        [BoolToggleButtons("Auto Power On", "Manual Power On")] [FormerlySerializedAs("OnlyNeedsActiveConnection")]
        public bool AutoPowerOn = true;

        /// <summary>
        ///     Whether the drain is turned on
        /// </summary>
        public ChangeResponsiveBool IsOn = new ChangeResponsiveBool();

        #endregion

        #region Methods

        public void Awake()
        {
        }

        

        /// <summary>
        /// Keeps a value at or above minPowerWanted; with a minimum of 5, a value of 3 becomes 5
        /// and 8 stays 8.
        /// </summary>
        public int ClampMinPower(int newValue)
        {
            return Mathf.Max(minPowerWanted, newValue);
        }

        public void OnEnable()
        {
            // These are registered here rather than in Awake, so each enable adds the hooks once
            // and each disable removes them again.
            IsOn.Register(ChangePowerState);

            IsOn.ReactToChange(OnPowerStateChange);
            PowerWanted.RegisterOnIntChange(OnPowerWantedModifiersChanged);
        }

        public void OnDisable()
        {
            IsOn.UnregisterReaction(OnPowerStateChange);
            IsOn.UnregisterCondition(ChangePowerState);

            PowerWanted.UnregisterOnIntChange(OnPowerWantedModifiersChanged);
        }

        public void OnPowerStateChange(bool newState)
        {
            if (Propagator != null)
                Propagator.CheckPowerState();
        }

        /// <summary>
        /// Example in auto mode: the propagator already uses 40 of 60 and PowerWanted is 30, so 70
        /// exceeds 60 and switching on is answered false, while switching off is always accepted.
        /// In manual mode, or with no propagator, every change is accepted.
        /// </summary>
        public bool ChangePowerState(bool oldVal, bool newVal)
        {
            if (oldVal == newVal)
                return true;
            if (AutoPowerOn && Propagator != null)
            {
                if (newVal && Propagator.HasEnoughPower(PowerWanted.Value))
                {
                    Propagator.CheckPowerState();
                    return true;
                }

                if (!newVal)
                {
                    Propagator.CheckPowerState();
                    return true;
                }

                return false;
            }

            if (Propagator != null)
                Propagator.CheckPowerState();
            return true;
        }

        #endregion

        #region Setup

        public void Reset()
        {
        }

        #endregion

        #region Connecting

        /// <summary>
        ///     Connects a drain user to this power drain
        /// </summary>
        /// <param name="user">Such a user to connec to</param>
        public void ConnectToDrain(IPowerDrainUser user)
        {
            // Setting a user also switches the drain on through its propagator, when it has one.
            DrainUser = user;
            if (Propagator != null)
                Propagator.TurnOnDrain(this);
        }

        public void DisconnectDrainUser()
        {
            DrainUser = null;
        }

        /// <summary>
        ///     Establishes a connection to a power system;
        ///     also directly turns power on if power system has enough power and parent also is powered
        /// </summary>
        /// <param name="distributor"></param>
        public void ConnectToPowerSystem(PowerPropagator distributor)
        {
            // Propagator.ConnectDrain also sets Propagator and may switch the drain on if it fits.
            // The DelayActions flag then follows the propagator's off state.
            Propagator = distributor;
            Propagator.ConnectDrain(this);
            IsOn.DelayActions = !Propagator.IsOn.Get();
        }

        /// <summary>
        ///     Disconnects drain from power source
        /// </summary>
        public void DisconnectFromPowerSystem()
        {
            if (Propagator == null)
                return;
            Propagator.RemoveDrain(this);
            Propagator = null;
        }

        #endregion

        #region Checks

        /// <summary>
        /// All four must hold: auto mode, a propagator, a powered propagator, and room for
        /// PowerWanted.
        /// </summary>
        public bool CanTurnOn()
        {
            return AutoPowerOn && Propagator != null && Propagator.IsPowered() && Propagator.HasEnoughPower(PowerWanted.Value);
        }

        #endregion

        #region Validation

        public bool ValidatePowerTurnOn(bool oldVal, bool newVal)
        {
            // Manual-mode drains skip the room check but still need a powered propagator. Any
            // request whose new value is off returns false here.
            return newVal && Propagator != null && Propagator.IsPowered() && (Propagator.HasEnoughPower(PowerWanted.Value) || !AutoPowerOn);
        }

        public bool ValidatePowerTurnOff(bool oldVal, bool newVal)
        {
            return !newVal;
        }

        #endregion


        /// <summary>
        /// An off drain counts as zero, so switching it off frees its whole PowerWanted from the
        /// propagator's sums.
        /// </summary>
        public int PowerUsed()
        {

            if (!IsOn.Get())
                return 0;
            return PowerWanted.Value;
        }


        public void OnDestroy()
        {
            // Leaves the propagator first so its sums no longer include this drain, then drops the
            // same hooks as OnDisable.
            if (Propagator != null)
                Propagator.RemoveDrain(this);
            IsOn.UnregisterReaction(OnPowerStateChange);
            IsOn.UnregisterCondition(ChangePowerState);
            PowerWanted.UnregisterOnIntChange(OnPowerWantedModifiersChanged);
        }

        #region network

        /// <summary>
        /// Remote callers reach IsOn through this method. An unchanged value is ignored, so the
        /// condition and reactions do not run.
        /// </summary>
        [PunRPC]
        public void RequestSetPowerState(bool setToOn)
        {
            if (IsOn.Get() == setToOn)
                return;
            IsOn.Set(setToOn);
        }
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Writes and reads must keep the same order, the bool state and then the int
            // PowerWanted, or the casts on the receiving side fail.
            if (stream.IsWriting)
            {
                stream.SendNext(IsOn.Get());
                stream.SendNext(PowerWanted.Value);
                return;
            }

            IsOn.Set((bool) stream.ReceiveNext());
            PowerWanted.Value = (int) stream.ReceiveNext();
        }

        #endregion

        public void ParentConnectionStateChanged(bool isOn)
        {
            IsOn.DelayActions = !isOn;
        }

        public void OnPowerWantedModifiersChanged()
        {
            if(!IsOn.Get())
                
                return;
            
            else if(Propagator==null || !Propagator.IsReceivingPower())
                return;
        }
    }
}
