/*
 * Base for conditions whose subclasses subscribe in Activate and call ConditionMet. ConditionMet
 * sets the value true with a context naming this condition; Validate only clears IsTrue.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public abstract partial class EventDrivenCondition : AbstractScenarioClassifierCondition
    {
        public abstract override void Activate();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConditionMet()
        {
            SetValue(true, BuildContext(this));
        }
    }
}
