/*
 * Condition comparing the local player's amount of one resource type against Value. OnInitialize
 * subscribes to that resource's inventory change event through an AutoUnsubscribeCollection, and
 * OnDestroy disposes the collection. On each change, the handler calls CheckIfActive directly.
 * That updates isActive and raises OnEnabledChange only when the result flips.
 */
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using System;
using Code.Utilities.Attributes;
using UnityEngine;
using Code.Utilities;
using UI.ObjectMarker;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using static UnityEngine.Rendering.HighDefinition.ScalableSettingLevelParameter;

namespace Gameplay.Utilities {
    [Serializable]
    public class ResourceCountModRule : ModDynamicCondition
    {
        public ResourceType ResourceType;
        [BoolToggleButtons("Less than", "Greater than")]
        [SerializeField] public bool isLess = false;
        public int Value;

        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnBoosterChanged()
        {
            CheckIfActive();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnInitialize()
        {
            // Uses LocalPlayer.Instance, so the local player and its inventory must exist when
            // Init runs.
            var res = LocalPlayer.Instance.ResourceInventory.GetResourceInfo(ResourceType);
            _listeners.Add(res.OnInventoryChanged, OnResourceChanged);
            _listeners.Enable();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            _listeners.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnResourceChanged(int newAmount)
        {
            CheckIfActive();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldApply()
        {
            int currentCount = GetCount();

            // Both comparisons are strict. Example: with Value 5 and a count of 5, the rule fails
            // in both modes.
            return isLess ? currentCount < Value : currentCount > Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Description()
        {
            // With isLess false, the text reads "More Than", matching the strict greater-than
            // test.
            return $"{ResourceType.Name()} {(isLess ? "Less Than" : "More Than")} {Value}.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount()
        {

            var inv = LocalPlayer.Instance.ResourceInventory;
            return inv.GetAmount(ResourceType);
        }
    }
}
