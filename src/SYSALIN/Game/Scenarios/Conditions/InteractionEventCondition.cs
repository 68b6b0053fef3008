/*
 * Becomes true when the active screen interaction raises the configured event name.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using UnityEngine;
// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class InteractionEventCondition : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public string interactionEvent;
        [SerializeField]
        public bool triggerStaysTrue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Subscribes only if a screen interaction is active at activation time. If none is,
            // this activation never receives events.
            if (SYSALIN.Game.Interactions.ScreenInteraction.ActiveScreenInteraction != null)
                SYSALIN.Game.Interactions.ScreenInteraction.ActiveScreenInteraction.OnInteractionEventTriggered.AddWithUnsub(listeners, OnInteractionEventTriggered);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInteractionEventTriggered(string triggeredEvent)
        {
            // Uses an exact string match. Any other event clears the value unless triggerStaysTrue
            // is set.
            if (triggeredEvent == interactionEvent)
                SetValue(true, BuildContext(this));
            else if (!triggerStaysTrue)
                SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            IsTrue = false;
        }
    }
}
