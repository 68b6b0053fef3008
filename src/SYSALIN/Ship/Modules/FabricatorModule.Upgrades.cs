using System;
using System.Collections.Generic;
using RSG;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The fabricator's tiers and alloy: its own tier list, the alloy it holds and pays from, and
    /// how its upgrade stands.
    /// </summary>
    public partial class FabricatorModule
    {
        /// <summary>
        /// The tiers used when no upgrade data overrides them.
        /// </summary>
        [SerializeField] public List<FabricatorTier> upgradeTiers = new List<FabricatorTier>();

        /// <summary>
        /// True once the scene around the fabricator has loaded, so it can sync on enable.
        /// </summary>
        [NonSerialized] public bool sceneLoaded;

        /// <summary>
        /// Where the fabricator keeps the metals crew members feed it.
        /// </summary>
        [SerializeField] public ElementsModule elementsModule;

        /// <summary>
        /// The item the fabricator's upgrade is offered as in the shop.
        /// </summary>
        [SerializeField] public CrewableItemDefinition upgradeItem;

        public CrewableItemDefinition Item => upgradeItem;

        /// <summary>
        /// The alloy the fabricator holds.
        /// </summary>
        public readonly ShipResourceData Alloy = new ShipResourceData();

        /// <summary>
        /// Raised with the new tier whenever the fabricator's tier changes.
        /// </summary>
        public event Action<int> OnTierChange;

        /// <summary>
        /// 1 while the fabricator upgrades, 0 when idle.
        /// </summary>
        public int IsWorking => isUpgrading ? 1 : 0;

        /// <summary>
        /// Pays <paramref name="cost"/> alloy: resolved when paid, rejected when there is not
        /// enough.
        /// </summary>
        public IPromise TryPayAlloy(int cost)
        {
            if (Alloy.TryConsume(cost))
            {
                return Promise.Resolved();
            }
            return Promise.Rejected(new InvalidOperationException($"Not enough alloy: {cost} needed, {Alloy.Amount} held."));
        }

        /// <summary>
        /// Alloy Upgrade pays to leave the current tier (CurrentUpgradeCost), or 0 at the top tier.
        /// </summary>
        public int GetUpgradeCost()
        {
            return IsFullyUpgraded() ? 0 : CurrentUpgradeCost;
        }

        /// <summary>
        /// True when Upgrade goes ahead to pay for the tier: no upgrade runs, the terminal is not
        /// flatlined, a tier is left and the ship's fuel covers the tier's cost.
        /// </summary>
        public bool CanUpgrade()
        {
            if (isUpgrading || CachedBoundContext().Terminal.status.IsFlatlined || !MoreUpgradeTiersAvailable())
            {
                return false;
            }

            // Check if there's enough fuel for the upgrade!
            return Module.Node.Ship.CommonModule.NodeResource.Amount.Value >= CurrentUpgradeCost;
        }

        public bool IsFullyUpgraded()
        {
            return CurrentTier >= ResolvedFabricatorTiers.Count - 1;
        }

        /// <summary>
        /// How far the running upgrade has come, from 0 to 1; 1 when none runs.
        /// </summary>
        public float FormatOperationalWithPenalty()
        {
            if (!isUpgrading || UpgradeProcessDuration <= 0f) return 1f;
            var elapsed = (Photon.Pun.PhotonNetwork.ServerTimestamp - upgradeStartTimestamp) / 1000f;
            return Mathf.Clamp01(elapsed / UpgradeProcessDuration);
        }

        /// <summary>
        /// What the next upgrade gives, for the upgrade tab.
        /// </summary>
        public string GetUpgradeModuleString()
        {
            return IsFullyUpgraded() ? "Fully upgraded" : $"Upgrade to tier {CurrentTier + 2} for {GetUpgradeCost()} alloy";
        }

        /// <summary>
        /// The tier the fabricator's panel counter shows.
        /// </summary>
        [NonSerialized] public int VisualCounter;

        public void UpdateVisualCounter(int level)
        {
            VisualCounter = level;
        }

        /// <summary>
        /// Sends the fabricator's tier and upgrade state to the other clients.
        /// </summary>
        public void Sync()
        {
            if (photonView != null && photonView.IsMine)
            {
                photonView.RPC(nameof(SyncState), Photon.Pun.RpcTarget.Others, currentTier, isUpgrading, upgradeStartTimestamp);
            }
        }

        [Photon.Pun.PunRPC]
        public void SyncState(int tier, bool upgrading, int startTimestamp)
        {
            currentTier = tier;
            upgradeStartTimestamp = startTimestamp;
            if (isUpgrading && !upgrading)
            {
                EndUpgrade();
            }
            isUpgrading = upgrading;
        }

        /// <summary>
        /// The running upgrade has taken its time: the fabricator works at its new tier.
        /// </summary>
        public void EndUpgrade()
        {
            isUpgrading = false;
            OnFabricatorUpgradeEnded?.Invoke(CurrentTier);
            OnTierChange?.Invoke(CurrentTier);
        }

        /// <summary>
        /// The socket handed out an object, so it is free: the crew may use it again.
        /// </summary>
        public void OnObjectEjected(GUIDUnion itemGuid)
        {
            if (Socket != null)
            {
                Socket.Open = true;
            }
        }
    }
}
