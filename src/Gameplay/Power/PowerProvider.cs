/*
 * Holds one source of power for a PowerSystem. Its PowerProvided value is summed by the system it
 * is connected to, and any change to that value makes the system recheck whether it can keep
 * running. The connection is two-way: ConnectedToSystem is set here and the provider is added to
 * the system's Providers list. Start makes that connection for a system assigned beforehand. A
 * block flag, set by SetPowerState or from outside, stops value changes from prompting a recheck.
 */
using System.Collections.Generic;
#region

using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;

#endregion

namespace Gameplay.Power
{
    /// <summary>
    ///     Component which provides power for a PowerSource;
    ///     may act independently to power interface elements in the ship
    ///     such as wind turbines and generator rooms
    /// </summary>
    public partial class PowerProvider : MonoBehaviour, IStatCollectionHolder, ITaggable
    {
        #region Static Methods

        #endregion

        #region Builder

        #endregion }

        #region Fields

        public PowerSystem ConnectedToSystem;

        public ModifiableInt PowerProvided;
        [SerializeField] public int minPowerProvided = 0;
        public bool powerProvidedExternallyBlocked;

        public CsTag[] Tags;

        public StatTagCollection StatCollection;

        #endregion

        #region Properties

        public Transform HolderTransform
        {
            get { return transform; }
        }

        public StatTagCollection Stats => StatCollection;

        #endregion

        #region Methods

        #endregion

        #region Awake

        [SerializeField]
        public CsTag[] csTags;
        public CsTag[] CsTags => csTags;

        public void Awake()
        {
            // Keeps a serialized collection and creates one only when none was assigned.
            if(StatCollection == null)
                StatCollection = new StatTagCollection();
        }

        /// <summary>
        /// Joins the system set on it; a provider with none (a battery that is carried about)
        /// joins none.
        /// </summary>
        public void Start()
        {
            if (ConnectedToSystem != null)
                ConnectToSystem(ConnectedToSystem);
        }

        public void OnEnable()
        {
            PowerProvided.RegisterOnIntChange(PowerProvidedChanged);
        }

        public void OnDisable()
        {
            PowerProvided.UnregisterOnIntChange(PowerProvidedChanged);
        }

        #endregion

        /// <summary>
        /// Keeps a value at or above minPowerProvided; with a minimum of 10, a value of 4 becomes
        /// 10.
        /// </summary>
        public int ClampMinPower(int newValue)
        {
            return Mathf.Max(minPowerProvided, newValue);
        }

        public void PowerProvidedChanged()
        {
            // Changes on a blocked or unconnected provider prompt no recheck.
            if (!IsExternallyBlocked() && ConnectedToSystem != null)
            {
                ConnectedToSystem.CheckPowerState();
            }
        }

        #region Setup

        public void Reset()
        {
        }

        #endregion

        #region Connections

        /// <summary>
        /// The power systems this provider feeds: the one it is connected to, or none.
        /// </summary>
        public List<PowerSystem> ConnectedPowerSystems
        {
            get
            {
                // A new list is built on each read, holding one system or none, so changing it
                // does not affect the provider.
                var systems = new List<PowerSystem>();
                if (ConnectedToSystem != null)
                {
                    systems.Add(ConnectedToSystem);
                }
                return systems;
            }
        }

        public void ConnectToSystem(PowerSystem system)
        {
            ConnectedToSystem = system;
            system.ConnectProvider(this);
        }

        public void DisconnectFromSystem(PowerSystem system)
        {
            // Clears the field whichever system is passed, then removes the provider from that
            // system, which rechecks its power if it is on.
            ConnectedToSystem = null;
            system.DisconnectProvider(this);
        }

        #endregion

        #region External states

        public bool IsExternallyBlocked()
        {
            if (powerProvidedExternallyBlocked)
            {
                return true;
            }

            return false;
        }

        public void SetPowerProvidedExternallyBlocked(bool value)
        {
            powerProvidedExternallyBlocked = value;
        }

        /// <summary>
        /// Provides power (true) or blocks it (false), then lets the connected system recheck its state.
        /// </summary>
        public void SetPowerState(bool providesPower)
        {
            // Blocking and unblocking both end with a recheck when connected.
            // PowerProvidedChanged, by contrast, skips blocked providers.
            SetPowerProvidedExternallyBlocked(!providesPower);
            if (ConnectedToSystem != null)
            {
                ConnectedToSystem.CheckPowerState();
            }
        }

        #endregion
    }
}
