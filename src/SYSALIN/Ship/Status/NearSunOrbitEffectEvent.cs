/*
 * Reports near-sun orbit warnings from the ship status. Setup throws unless shipStatus implements
 * INearSunOrbitHandlers, then subscribes to either the arrival event or the temperature warning
 * according to triggerType. Each arrival checks CheckTrue, while a temperature warning passes only
 * when its index equals variationIndex.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class NearSunOrbitEffectEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public ConditionTrigger triggerType;
        [SerializeField]
        public int variationIndex;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);

            if (shipStatus is not INearSunOrbitHandlers nearSun) 
                throw new Exception("oi. who u callin' baaaaaaahd");

            // A triggerType outside the two cases subscribes nothing.
            switch (triggerType)
            {
                case ConditionTrigger.ArrivalTrigger:
                    nearSun.ArrivedAtSun += OnNearSunArrivalWarning;
                    break;
                case ConditionTrigger.TemperatureTrigger:
                    nearSun.NearSunTemperatureWarning += OnNearSunTemperatureWarning;
                    break;
            }
        }

        public void OnNearSunArrivalWarning()
        {
            CheckState(CheckResult.CheckTrue);
        }

        public void OnNearSunTemperatureWarning(int index)
        {
            CheckState(index == variationIndex);
        }

        public enum ConditionTrigger
        {
            ArrivalTrigger,
            TemperatureTrigger
        }
    }
}
