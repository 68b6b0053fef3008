/*
 * Becomes true the first time the view event bus reports an update for the configured
 * targetContextInfo.
 */
using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class ContextInfoPoppedUp : AbstractScenarioClassifierCondition
    {
        [SerializeField]
        public ContextInfo targetContextInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            // Subscribed with listeners, so Deactivate removes it.
            SYSALIN.Client.ViewEventBus.Instance.OnContextInfoUpdated.Subscribe(ContextInfoUpdated, listeners);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            // Resets without notifying listeners.
            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ContextInfoUpdated(ContextInfoViewModel contextInfoViewModel)
        {
            // Updates for any other context info leave the value unchanged. Once set, the value
            // stays true until Validate resets it.
            if (contextInfoViewModel.contextInfo == targetContextInfo)
                SetValue(true, BuildContext(this));
        }
    }
}
