/*
 * Power breaker asset that holds a temperature range and a list of overload effects. The range
 * defaults to 60 for the low end and 150 for the high end, and each overload effect is its own
 * list of stat modifiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Power
{
    [CreateAssetMenu(fileName ="PowerBreakerConfig" , menuName ="ScriptableObjects/Power Breaker Config")]
    public partial class PowerBreakerConfig : ScriptableObject
    {
        public float MinBreakTemperature = 60f;
        public float MaxBreakTemperature = 150f;
        
        public BreakerOverloadEffect[] OverloadEffects;

        [Serializable]
        public class BreakerOverloadEffect
        {
            public List<StatMod> Modifiers;
        }
    }
}
