namespace Gameplay.Utilities
{
    using SYSALIN.Client.UI;
    using SYSALIN.Ship.Object;
    using SYSALIN.Space;
    using Code.Utilities.Attributes;
    using Gameplay.Power;
    using System;
    using UnityEngine;

    [Serializable]
    public class ModValueResourceCount : ModDynamicScalingValue
    {
        public ResourceType ResourceType;
        public int TierThreshold;
        public int MaxTiers;
        /// <summary>
        /// Holds the subscription so OnDestroy can drop it in a single Clear.
        /// </summary>
        public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners = new();

        public int _currentAmount;

        public override void OnInitialize()
        {
            // Needs the local player to exist, so Init must run after it is set up.
            var inventory = SYSALIN.Game.Player.LocalPlayer.Instance.ResourceInventory;

            // The current amount is delivered at once, so _currentAmount is set before the first read.
            inventory.GetResourceInfo(ResourceType).OnInventoryChanged.Subscribe(OnResourceChanged, _listeners);
            _listeners.Enable();
            OnResourceChanged(inventory.GetAmount(ResourceType));
        }

        public void OnResourceChanged(int newAmount)
        {
            _currentAmount = newAmount;
            InformValueChange();
        }

        public override void OnDestroy()
        {
            _listeners.Clear();
        }

        public override int GetCount()
        {
            // Whole tiers, clamped to 0..MaxTiers. Example: 250 with TierThreshold 100 and
            // MaxTiers 2 gives 2; 99 gives 0. A zero TierThreshold yields infinity or NaN before
            // the cast.
            return Mathf.Clamp((int)Math.Floor((float)_currentAmount / TierThreshold), 0, MaxTiers);
        }

        public override string Description()
        {
            return GetValue() + $" TIERS OF {ResourceType.ToString()}";
        }
    }
}
