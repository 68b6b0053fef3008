/*
 * Reports radiation pulse orbit events from the ship status. Setup throws unless shipStatus
 * implements IRadiationPulseOrbitHandlers, then subscribes CheckState itself as a method group to
 * either the arrival or the buildup warning according to trigger, so each raise calls CheckState
 * directly.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class RadiationPulseOrbitEffectEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public ConditionTrigger trigger;
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (shipStatus is not IRadiationPulseOrbitHandlers radPulse) 
                throw new Exception("oi. who u callin' nrough");

            switch (trigger)
            {
                case ConditionTrigger.ArrivalTrigger:
                    radPulse.ArrivedAtRadiation += CheckState;
                    break;
                case ConditionTrigger.BuildupTrigger:
                    radPulse.RadiationBuildupWarning += CheckState;
                    break;
            }
        }

        public enum ConditionTrigger
        {
            ArrivalTrigger,
            BuildupTrigger
        }
    }
}
