using System;
using Photon.Pun;
using SYSALIN.Space;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The void drive's network side: its photon view, whether it has one (a mod without
    /// networking runs everything at once), and its place among the void jump system's hooks;
    /// and its engines' charging as the engines read it.
    /// </summary>
    public partial class VoidDriveModule
    {
        /// <summary>
        /// Whether the engines are switched on.
        /// </summary>
        [System.NonSerialized]
        public bool engineOnState;

        /// <summary>
        /// The drive's index among the void jump system's hooks; -1 until it is registered.
        /// </summary>
        [System.NonSerialized]
        public int _voidJumpSystemHookIndex = -1;

        public PhotonView _photonView => photonView;

        public PhotonView PhotonView => photonView;

        public bool HasPhotonView => photonView != null;

        /// <summary>
        /// Raised with the engine's index when it starts charging, stops charging, and is fully
        /// charged.
        /// </summary>
        public event Action<int> OnEngineStartCharging;
        public event Action<int> OnEngineStopCharging;
        public event Action<int> OnEngineFullyCharged;

        /// <summary>
        /// Whether the drive works; switching it off disables the module.
        /// </summary>
        public bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        /// <summary>
        /// The ship the drive is mounted on.
        /// </summary>
        public PlayerControlledShip Parent => parentShip;

        /// <summary>
        /// An engine counts as charged once the drive's charge is full while it charges.
        /// </summary>
        public bool IsEngineCharged(int engineIndex)
        {
            if (Engines == null || engineIndex < 0 || engineIndex >= Engines.Length)
                return false;

            return IsFullyCharged && Engines[engineIndex] != null && Engines[engineIndex].IsCharging;
        }

        public bool AllEnginesCharged()
        {
            if (Engines == null || Engines.Length == 0)
                return false;

            for (int i = 0; i < Engines.Length; i++)
            {
                if (!IsEngineCharged(i))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Stops every engine charging and tells the listeners for each one that was.
        /// </summary>
        public void StopCharging()
        {
            if (Engines == null)
                return;

            for (int i = 0; i < Engines.Length; i++)
            {
                if (Engines[i] == null || !Engines[i].IsCharging)
                    continue;

                Engines[i].IsCharging = false;
                OnEngineStopCharging?.Invoke(i);
            }
        }

        public void RaiseEngineStartCharging(int engineIndex) => OnEngineStartCharging?.Invoke(engineIndex);

        public void RaiseEngineFullyCharged(int engineIndex) => OnEngineFullyCharged?.Invoke(engineIndex);

        /// <summary>
        /// Starts the jump at once, for a drive without networking: the helm must be there and
        /// every engine charged.
        /// </summary>
        public ImpulseJumpOutcome StartImpulseJump()
        {
            if (helm == null)
                return ImpulseJumpOutcome.CantFlyNoHelm;

            if (!IsFullyCharged)
                return IsChargingAnyEngine ? ImpulseJumpOutcome.CantFlyImpulsePartiallyCharging : ImpulseJumpOutcome.CantFlyImpulseNotCharging;

            if (voidJumpSystem == null)
                return ImpulseJumpOutcome.CantFlyNoImpulse;

            voidJumpSystem.Local_StartVoidTravel();
            MarkUsed();
            return ImpulseJumpOutcome.ImpulseFlightStarted;
        }

        /// <summary>
        /// The engine's place among all the engines of the bank, from 0.
        /// </summary>
        public int IndexOfTotalInCargo(int engineIndex, int engineCount)
        {
            if (engineCount <= 0)
                return 0;

            return UnityEngine.Mathf.Clamp(engineIndex, 0, engineCount - 1);
        }

        /// <summary>
        /// Follows the ship computer's power: the engines are on while it is powered.
        /// </summary>
        public void ComputerState(bool isPowered)
        {
            engineOnState = isPowered;
        }

        public void SetVoidJumpSystemHookIndex(int index)
        {
            _voidJumpSystemHookIndex = index;
        }
    }
}
