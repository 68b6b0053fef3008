/*
 * Condition that holds while the battery magazine is fully charged. The owning StatMod's
 * UpdateCondition is subscribed directly to OnMagazineChanged, so every magazine change makes the
 * owner re-check.
 */
using SYSALIN.Ship.Modules;
using Gameplay.CompositeWeapons;
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using UnityEngine;

namespace Gameplay.Utilities
{
    [System.Serializable]
    public class ChargedBatteryMagazineModRule : ModDynamicCondition
    {
        public BatteryMagazine batteryMagazine;
        
        /// <summary>
        /// False when no magazine is assigned.
        /// </summary>
        public override bool IsCompatible {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => batteryMagazine != null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize()
        {
            if (batteryMagazine != null)
            {
                // Init sets RuleOwner before calling this; subscribing with an unset owner would
                // bind to null.
                batteryMagazine.OnMagazineChanged += RuleOwner.UpdateCondition;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            if (batteryMagazine != null)
            {
                // Removal matches only while RuleOwner is the same StatMod that was subscribed.
                batteryMagazine.OnMagazineChanged -= RuleOwner.UpdateCondition;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply()
        {
            // The null-forgiving operator only silences the compiler; there is no runtime check.
            // Exactly 100 counts as charged.
            return batteryMagazine!.PercentCharged >= 100;
        }
    }
}
