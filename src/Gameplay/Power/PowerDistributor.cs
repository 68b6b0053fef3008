/*
 * Sets the common shape of the power tree: a PowerSystem at the root and PowerPropagators beneath
 * it. Each element holds an on/off IsOn switch and a list of child propagators, and each answers
 * the same power questions. The only shared logic is IsReceivingPower; everything else is left to
 * the subclasses.
 */
#region

using System.Collections.Generic;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Base class for a power distribution unit,
    ///     which manages drains.
    /// </summary>
    public abstract class PowerDistributor : MonoBehaviourPun
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        /// <summary>
        ///     Usually only root elements have this explicitly on or off
        /// </summary>
        public ChangeResponsiveBool IsOn = new ChangeResponsiveBool();

        /// <summary>
        ///     This is all power propagators this current distributor has connected
        /// </summary>
        public List<PowerPropagator> Propagators = new List<PowerPropagator>();

        #endregion

        #region Methods

        public abstract void CheckPowerState();

        /// <summary>
        /// The default does nothing. PowerPropagator overrides it to push its state down to its
        /// drains and child propagators.
        /// </summary>
        public virtual void UpdateChildElementPowerState(bool isOn)
        {
        }


        public bool IsReceivingPower()
        {
            // True only when this element is powered and its power use also passes the subclass's
            // validity check.
            return IsPowered() && IsPowerUsedValid();
        }

        #endregion

        #region Abstraction
        public abstract bool HasEnoughPower(int powerWanted);
        public abstract void ConnectPropagator(PowerPropagator powerDistributor);
        public abstract void DisconnectPropagator(PowerPropagator powerPropagator);
        public abstract int PowerUsed();
        public abstract void ChildStateUpdated();
        public abstract bool IsPowered();
        public abstract int PowerGenerated();
        public abstract bool IsPowerUsedValid();
        public abstract PowerSystem PowerSystemRoot();
        public abstract int ExtraPowerUsage();
        #endregion
    }
}
