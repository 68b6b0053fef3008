/*
 * Obsolete event holding a mode and a threshold for life support modules. Setup replaces
 * lastValues with an empty dictionary keyed by LifeSupportModule, so values from an earlier setup
 * do not carry over.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [Obsolete("Obsolete/Deprecated/Do not use")]
    public class OxygenModuleEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public OxygenModuleEventMode mode;
        [SerializeField]
        public float threshold;
        public Dictionary<LifeSupportModule, float> lastValues;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            lastValues = new Dictionary<LifeSupportModule, float>();
        }

        public enum OxygenModuleEventMode
        {
            LargerThanThreshold,
            LessThanThreshold,
            EqualToThreshold,
            LessThanLastTime,
            LargerThanLastTime
        }
    }
}
