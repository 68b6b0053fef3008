using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.Power
{
    public partial class PowerSystem
    {
        /// <summary>
        /// The power the system holds.
        /// </summary>
        [SerializeField] public PowerLevel Power = new PowerLevel();

        [SerializeField] public PowerSystemAudio powerSystemAudio = new PowerSystemAudio();

        [SerializeField] public PowerSupportMods supportMods = new PowerSupportMods();

        /// <summary>
        /// Below this the system switches off.
        /// </summary>
        [SerializeField] public ModifiableFloat AutoOffPower = new ModifiableFloat(0f);

        /// <summary>
        /// What the system needs to (re)boot: power pulses to gather, or the upkeep it must stay under.
        /// </summary>
        [SerializeField] public ModifiableFloat AutoOnPower = new ModifiableFloat(0f);

        /// <summary>
        /// Below this a running system shows the warning status.
        /// </summary>
        [SerializeField] public ModifiableFloat PowerWarningValue = new ModifiableFloat(0f);

        /// <summary>
        /// The power one check adds towards booting a system that boots itself.
        /// </summary>
        [SerializeField] public ModifiableInt PowerPuls = new ModifiableInt(1);

        [SerializeField] public string displayName;

        /// <summary>
        /// Which kind of power the system runs on; a breaker that lists it lets the system overload.
        /// </summary>
        [SerializeField] public int PowerType;

        [NonSerialized]
        private int powerStatus;

        /// <summary>
        /// Raised with true when the system comes online (its status leaves 0) and false when it goes offline.
        /// </summary>
        public event Action<bool> OnSystemOnline;

        /// <summary>
        /// 0 off, 1 warning, 2 running.
        /// </summary>
        public int PowerStatus
        {
            get => powerStatus;
            set
            {
                bool wasOnline = powerStatus != 0;
                powerStatus = value;
                if (wasOnline != (value != 0))
                {
                    OnSystemOnline?.Invoke(value != 0);
                }
            }
        }

        public bool IsOnline() => PowerStatus != 0;

        /// <summary>
        /// The moving platform the system is part of.
        /// </summary>
        public MovingSpacePlatform MovingPlatform => GetComponentInParent<MovingSpacePlatform>();

        /// <summary>
        /// The power status is checked again each time the system is enabled.
        /// </summary>
        public void OnEnable()
        {
            CheckPowerState();
        }
    }
}
