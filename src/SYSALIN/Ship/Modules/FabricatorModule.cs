/*
 * Runs a fabricator terminal: paid tier upgrades, auto-recycling of items near it, and a
 * session-wide pool of unlocked items shared by all clients. Upgrade takes metals from the
 * elements module and, only if the full cost was taken, tells every client to start the upgrade.
 * The master advances the tier, feeds matching items to their execute RPC while the upgrade runs,
 * and finishes the upgrade in Update. The owner streams the tier, the upgrade state and the unlock
 * pool, and readers mirror them exactly. Clients without ownership send new unlocks back by RPC,
 * and the pool is also seeded from the local player's perks.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Ship.Hull;
using Gameplay.Factory;
using Gameplay.Utilities;
using Photon.Pun;
using UI.Core;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class FabricatorModule : TerminalModule, IModifierSource
    {
        /// <summary>
        /// One upgrade level: the craftables it offers, the metals it costs and its stat modifiers.
        /// </summary>
        [System.Serializable]
        public struct FabricatorTier
        {
            public CraftableDataList CraftableDataList;
            public int AlloyCost;
            public List<StatMod> TierMods;
        }

        /// <summary>
        /// Byte-backed so it can be sent as an RPC argument alongside the guid array.
        /// </summary>
        public enum ItemUnlockType : byte
        {
            Recycle   = 0,
            Perk      = 1,
            Preserved = 2
        }

        /// <summary>
        /// When set, its tiers and auto-recycle unlock tier replace the defaults.
        /// </summary>
        public FabricatorUpgradeData OverridenUpgradeData;

        public CarryablesSocket Socket;
        public CarryableFactoryLogic FactoryLogic;

        public float UpgradeProcessDuration = 10f;

        /// <summary>
        /// Its base value is UpgradeProcessDuration, set in Awake.
        /// </summary>
        [System.NonSerialized]
        public ModifiableFloat ProcessingSpeed;

        /// <summary>
        /// Items that can always be auto-recycled, whatever the tier or the unlock pool.
        /// </summary>
        [SerializeField]
        public List<CsObjectReference> autoRecycleItems = new();

        public int CurrentTier
        {
            // Reads are clamped to the last tier index, so a stored 5 with three tiers reads as 2;
            // writes store the raw value.
            get => Mathf.Min(currentTier, ResolvedFabricatorTiers.Count - 1);
            set =>
                currentTier = value;
        }
        /// <summary>
        /// The raw, unclamped value that OnPhotonSerializeView sends and receives.
        /// </summary>
        public int          currentTier; //server-authoritative

        /// <summary>
        /// Sets the tier with no cost or upgrade time and notifies listeners. When this terminal is
        /// the ship's active terminal, it also copies the ship's resource factory data into the
        /// bound factory.
        /// </summary>
        public void SetFabricatorTier(int tier)
        {
            CurrentTier = tier;
            OnFabricatorTierForceSet?.Invoke(tier);
            if (CachedBoundContext().Terminal == ShipStatus.Of(Module.Node.Ship).ActiveTerminal)
            {
                CachedBoundContext().Factory.CopyShipResourceFactoryDataFrom(Module.Node.Ship);
            }
        }

        public List<FabricatorTier> ResolvedFabricatorTiers =>
            OverridenUpgradeData != null ? OverridenUpgradeData.FabricatorTiers : upgradeTiers;

        /// <summary>
        /// A negative value means auto-recycling never unlocks; without override data it is always
        /// -1.
        /// </summary>
        public int AutoRecycleUnlockTier
        {
            get
            {
                if (OverridenUpgradeData != null)
                {
                    return OverridenUpgradeData.AutoRecycleUnlockTier;
                }

                return -1;
            }
        }

        /// <summary>
        /// The timestamp is PhotonNetwork.Time in milliseconds, truncated to int, taken when an
        /// upgrade starts.
        /// </summary>
        public bool isUpgrading;
        public int  upgradeStartTimestamp;

        public CraftableDataList CurrentCraftableDataList =>
            ResolvedFabricatorTiers[CurrentTier].CraftableDataList;

        /// <summary>
        /// Cost to fully refund a tier down
        /// </summary>
        public int CurrentUpgradeCost => ResolvedFabricatorTiers[CurrentTier].AlloyCost;

        /// <summary>
        /// Null until InitializeSharedUnlockPool or the first stream read creates it.
        /// </summary>
        [System.NonSerialized]
        public List<GUIDUnion> SessionBasedUnlockPool;

        public System.Action<GUIDUnion> SessionBasedUnlockPoolItemAdded;
        public System.Action<int>       OnFabricatorUpgradeStarted;
        public System.Action<int>       OnFabricatorUpgradeEnded;
        public System.Action<int>       OnFabricatorTierForceSet;

        public override void Awake()
        {
            base.Awake();
            // Hardcoded into the prefab, so any missing references indicate an ill-configured prefab the dev should fix immediately.
            FactoryLogic = GetComponent<CarryableFactoryLogic>();
            Socket       = GetComponent<CarryablesSocket>();
            Socket.Open  = true; //this allows crewmates to interact w/ socket
            ProcessingSpeed = new ModifiableFloat(UpgradeProcessDuration);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Metals still held by the elements module are released as a pickup event. This
            // source's modifiers are removed from the factory's refining ratio, and the tier is
            // reset to 0.
            if (elementsModule && elementsModule.TryRelease(ElementType.Metals, out var metal))
            {
                ServiceRegistry.GameEvents.AddPickup(PickupEvent.Create(metal));
            }

            if (CachedBoundContext().Factory)
                CachedBoundContext().Factory.autoAccelerateRefiningRatio.RemoveModsFromSource(this);

            CurrentTier = 0;
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // Both handlers listen on the same eject event, and OnDisable removes both.
            Socket.OnObjectEjected.AddListener(OnObjectEjected);

            Socket.OnObjectEjected
                  .AddListener(OnItemRecycled); //used to track fabricator unlocks
            if (sceneLoaded)
            {
                Sync();
            }

            // Only the owner seeds the shared pool from the local player's perk unlocks on enable.
            if (photonView.IsMine)
                TryAddPlayerPerkUnlocksToSharedUnlocks(ServiceRegistry
                                                      .NetworkCharacter?.NetworkCharacterController
                                                      .localReferences.player);

            // Re-seeds the pool whenever the local player's buffs change; the handler is removed
            // again in OnDisable.
            if (GameServices.TryGetCurrentPlayer(out var player))
                player.unlockData.BuffsUpdated += OnPerkBuffsUpdated;
        }

        public override void OnDisable()
        {
            base.OnDisable();
            Socket.OnObjectEjected
                  .RemoveListener(OnItemRecycled); //used to track fabricator unlocks
            Socket.OnObjectEjected.RemoveListener(OnObjectEjected);

            if (GameServices.TryGetCurrentPlayer(out var player))
                player.unlockData.BuffsUpdated -= OnPerkBuffsUpdated;
        }

        /// <summary>
        /// Currently, this is only called on the master client, because autorecycle pool checks don't happen on non-master clients.
        /// </summary>
        /// <param name="itemGuid"></param>
        public void OnItemRecycled(GUIDUnion itemGuid)
        {
            // Converted implicitly from the guid; material definitions are kept out of the unlock
            // pool.
            CsObjectReference t = itemGuid;
            if (t.ItemData is not MaterialDefinition)
            {
                TryAddItemToSharedUnlockPool(itemGuid, ItemUnlockType.Recycle);
            }
        }

        public void TryAddItemToSharedUnlockPool(GUIDUnion carryableGuid, ItemUnlockType unlockType)
        {
            // Items already in the pool are ignored. The owner adds the item locally and tells the
            // other clients. Any other client only sends the item to the owner, whose RPC handler
            // adds it, and the sender's own list then receives it through the next stream update.
            if (!SessionBasedUnlockPool.Contains(carryableGuid))
            {
                if (photonView.IsMine)
                {
                    SessionBasedUnlockPool.Add(carryableGuid);
                    photonView.RPC(nameof(ItemAddedToSharedUnlockPool),
                                   RpcTarget.Others,
                                   new[] { (int)carryableGuid },
                                   unlockType);
                }
                else
                {
                    photonView.RPC(nameof(ItemAddedToSharedUnlockPool),
                                   photonView.Owner,
                                   new[] { (int)carryableGuid },
                                   unlockType);
                }
            }
        }

        /// <summary>
        /// When the pool is first created it is a copy of unlocks, so the loop adds nothing and
        /// raises no SessionBasedUnlockPoolItemAdded events for those items. On later calls only
        /// missing ids are added, each raising one event: pool {A} with unlocks {A, B} adds B and
        /// raises one event.
        /// </summary>
        public void InitializeSharedUnlockPool(List<GUIDUnion> unlocks)
        {
            // Initialize the unlockpool if it doesn't exist
            if (SessionBasedUnlockPool == null)
                SessionBasedUnlockPool = new List<GUIDUnion>(unlocks);

            foreach (var carryableGuid in unlocks)
            {
                if (!SessionBasedUnlockPool.Contains(carryableGuid))
                {
                    SessionBasedUnlockPool.Add(carryableGuid);
                    SessionBasedUnlockPoolItemAdded?.Invoke(carryableGuid);
                }
            }
        }

        [PunRPC]
        public void ItemAddedToSharedUnlockPool(int[] carryableGuidArray, ItemUnlockType unlockType)
        {
            var filteredGuidArray = new List<int>(carryableGuidArray);

            // Walks backwards so RemoveAt does not shift entries not yet visited; afterwards the
            // list holds only the ids that were new here.
            for (int i = filteredGuidArray.Count - 1; i >= 0; i--)
            {
                var carryableGuid = filteredGuidArray[i];
                // Don't add duplicates
                if (SessionBasedUnlockPool.Contains(new GUIDUnion(carryableGuid)) == false)
                {
                    SessionBasedUnlockPool.Add(new GUIDUnion(carryableGuid));
                    SessionBasedUnlockPoolItemAdded?.Invoke(new GUIDUnion(carryableGuid));
                }
                else
                {
                    filteredGuidArray.RemoveAt(i);
                }
            }

            if (!photonView.IsMine)
            {
                // A client that does not own the view forwards only its new ids to the master
                // client, so an id that is already known is not sent again and the exchange stops.
                // For example, receiving [A, B] while holding A forwards [B].
                if (filteredGuidArray.Count > 0)
                {
                    //non-masterclient items could be dropped by master if session ends or they were recycled by another player
                    photonView.RPC(nameof(ItemAddedToSharedUnlockPool),
                                   RpcTarget.MasterClient,
                                   filteredGuidArray.ToArray(),
                                   unlockType);
                }
            }
        }

        public void Upgrade()
        {
            // Not upgrading, the terminal alive, a tier left and enough fuel, or no upgrade!
            if (!CanUpgrade())
            {
                return;
            }

            // Spend all alloy required for this tier
            var alloyElements = elementsModule.Take(ElementType.Metals, CurrentUpgradeCost);

            // Refund all metals from the console if the above can't be afforded
            if (alloyElements.Amount < CurrentUpgradeCost)
            {
                // The take can return less than the cost; a short take is released back in full, a
                // failure sound plays and nothing is charged.
                elementsModule.Release(alloyElements);
                SoundSystem.PlayForPlayer(gameObject,
                                          SoundBank.Instance.AlloyHit5,
                                          transform.position,
                                          transform.rotation,
                                          1f,
                                          0f,
                                          0.8f);
                return;
            }

            // RpcTarget.All runs UpgradeInternal on every client, this one included.
            photonView.RPC(nameof(UpgradeInternal), RpcTarget.All);
        }

        [PunRPC]
        public void UpgradeInternal()
        {
            // The level passed to listeners, the visual counter and the flow event is one above
            // the tier before this upgrade.
            var currentLevel = CurrentTier + 1;

            OnFabricatorUpgradeStarted?.Invoke(currentLevel);

            upgradeStartTimestamp = (int)(PhotonNetwork.Time * 1000);

            isUpgrading = true;

            // Only the master advances the tier, clamped to the last index; other clients receive
            // the new tier through the stream.
            if (PhotonNetwork.IsMasterClient)
            {
                var newTier = Mathf.Min(CurrentTier + 1, ResolvedFabricatorTiers.Count - 1);
                CurrentTier = newTier;
            }

            var terminal = CachedBoundContext().Terminal;
            if (ServiceRegistry.GameEvents)
                ServiceRegistry.GameEvents.FabricatorUpgradeStart();
            SoundBankInstance theSound =
                SoundSystem.PlayOneShot(SoundBank.Instance.FabricatorUpgrade, terminal.transform.position);
            theSound.setVolume(0.5f);
            UpdateVisualCounter(currentLevel);

            FlowEvent.FireSceneLocal(new FabricatorUpgradedFlowEvent(currentLevel));
        }

        public bool IsSocketEmpty()
        {
            return Socket.pickup.Value.IsEmpty;
        }

        public bool MoreUpgradeTiersAvailable()
        {
            return CurrentTier < ResolvedFabricatorTiers.Count - 1;
        }

        public bool CanAutoRecycleOnTier(int tier)
        {
            if (!AutoRecycleAllowed)
            {
                return false;
            }
            var autoRecycleUnlockTierValid = AutoRecycleUnlockTier >= 0;
            var canAutoRecycleOnTier = tier >= AutoRecycleUnlockTier;
            return autoRecycleUnlockTierValid && canAutoRecycleOnTier;
        }

        public bool CanAutoRecycleItem(GUIDUnion guid)
        {
            // Hard coded items that can be autorecycled
            var hasItemAlreadyBeenUsed =
                SessionBasedUnlockPool != null && SessionBasedUnlockPool.Contains(guid);
            var isTierFull = CanAutoRecycleOnTier(CurrentTier);
            var isRecycleableByDefault =
                autoRecycleItems.Exists(item => item != null && item.IsInstanceOf(guid));
            return (isTierFull && hasItemAlreadyBeenUsed) || isRecycleableByDefault;
        }

        public void Update()
        {
            if (PhotonNetwork.IsMasterClient)
            {
                // Once FormatOperationalWithPenalty() reaches 1 while upgrading, the upgrade is
                // ended and synced.
                if (isUpgrading && FormatOperationalWithPenalty() >= 1f)
                {
                    EndUpgrade();
                    Sync();
                }

                // Auto Recycle Socketed Objects
                if (!isUpgrading)
                {
                    var socketedObject = Socket.pickup.Value.CarryableObjectRef;

                    var outcome = !Socket.pickup.Value.IsEmpty && socketedObject.ItemData;

                    // A socketed item is handed back when it can be destroyed and is either
                    // craftable here or auto-recyclable.
                    if (outcome && !isUpgrading && socketedObject.ItemData.canDestroy &&
                        (FactoryLogic.IsCraftableAvailable(socketedObject.ItemData) ||
                         CanAutoRecycleItem(socketedObject.ContainerGuid)))
                    {
                        Socket.ReturnHeldObject();
                    }
                }
                // auto recycle non-socketed objects
                else
                {
                    // The search radius scales with the fabricator's x scale: 20 units at scale 1,
                    // 30 at scale 1.5.
                    foreach (var recyclable in CarryableObjectMgr.Instance.GetIncludedObjectsInRadiusNonAlloc(
                                 transform.position,
                                 20f * this.transform.localScale.x))
                    {
                        // Carried items, items without a clickable reference and items that cannot
                        // be destroyed are skipped.
                        if (recyclable.IsBeingCarried || recyclable.pickup.Clickable.Ref == null ||
                            recyclable.ItemData.canDestroy is false)
                            continue;

                        if (CurrentCraftableDataList.allItems.Contains((CrewableItemDefinition)recyclable.ItemData) ||
                            CanAutoRecycleItem(recyclable.ContainerGuid))
                        {
                            PhotonView.Get(recyclable.pickup.Clickable.Ref)
                                      .RPC(global::Client.Constants.ExecRpcName, RpcTarget.MasterClient, 0, null);

                            // Check if we should start to upgrade
                            if (MoreUpgradeTiersAvailable() is false)
                            {
                                // Don't wait for the upgrade since we're done upgrading
                                break;
                            }
                        }

                        else if (recyclable.IsBeingCarried == false &&
                                 !CarryableObjectMgr.Instance.IsObjectOnSpawn(recyclable) &&
                                 Vector3.Distance(
                                     this.transform.position,
                                     recyclable.transform.position) < 2.5f
                            )
                        {
                            // Don't recycle holiday items or quest items left in the dock.
                            if (CarryableObjectMgr.Instance.currentSpawnItem?.ItemData.Guid ==
                                recyclable.ItemData.Guid)
                            {
                                continue;
                            }

                            if (ServiceRegistry.QuestLoader.currentQuestCategory?.CallToAction.Guid ==
                                recyclable.ItemData.Guid)
                            {
                                continue;
                            }

                            PhotonView.Get(recyclable.pickup.Clickable.Ref)
                                      .RPC(global::Client.Constants.ExecRpcName, RpcTarget.MasterClient, 0, null);
                        }
                    }
                }
            }
        }

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting) //owner, me
            {
                // Write and read order must match: tier, upgrading flag, timestamp, pool count,
                // then each guid. A null pool is sent as a count of 0.
                stream.SendNext(currentTier);
                stream.SendNext(isUpgrading);
                stream.SendNext(upgradeStartTimestamp);

                if (SessionBasedUnlockPool != null)
                {
                    var data = SessionBasedUnlockPool;
                    stream.SendNext(data.Count);
                    for (int i = 0; i < data.Count; ++i)
                    {
                        var carryableGuid = data[i];
                        stream.Serialize(ref carryableGuid.Instance);
                    }
                }
                else
                {
                    stream.SendNext(0);
                }
            }
            else //non-masterclient, not me
            {
                currentTier         = (int)stream.ReceiveNext();
                isUpgrading         = (bool)stream.ReceiveNext();
                upgradeStartTimestamp = (int)stream.ReceiveNext();

                if (SessionBasedUnlockPool == null)
                    SessionBasedUnlockPool = new List<GUIDUnion>();

                // Ids still in this copy after the loop were not in the owner's list, and are
                // removed so the pool mirrors the owner's. For example, local {A, B} receiving {B,
                // C} adds C and then removes A, leaving {B, C}; a count of 0 empties the pool.
                List<GUIDUnion> leftoverUnlockPool = new List<GUIDUnion>(SessionBasedUnlockPool);

                int count = (int)stream.ReceiveNext();
                for (int i = 0; i < count; ++i)
                {
                    GUIDUnion carryableGuid = default;
                    stream.Serialize(ref carryableGuid.Instance);
                    if (!SessionBasedUnlockPool.Contains(carryableGuid))
                    {
                        SessionBasedUnlockPool.Add(carryableGuid);
                    }

                    var index = leftoverUnlockPool.IndexOf(carryableGuid);
                    if (index > -1) leftoverUnlockPool.RemoveAt(index);
                }

                foreach (var item in leftoverUnlockPool)
                {
                    if (SessionBasedUnlockPool.Contains(item))
                        SessionBasedUnlockPool.Remove(item);
                    else Log.Warn($"{item} was lost in jettison by other clients?");
                }

                // The dock pulse sound follows the received upgrade flag on every update.
                if (isUpgrading)
                {
                    UI.SoundManager.DockPulse.Play(true);
                }
                else
                {
                    UI.SoundManager.DockPulse.Stop();
                }
            }
        }

        public void TryAddPlayerPerkUnlocksToSharedUnlocks(Player playerCharacter)
        {
            // A null player adds nothing.
            if (playerCharacter == null) return;

            // Hands the perk unlocks to InitializeSharedUnlockPool, which creates the pool on
            // first use.
            var things =
                ServiceRegistry.QuestLoader.GetUnlocksFromPerks(playerCharacter.unlockData);
            InitializeSharedUnlockPool(things);
        }

        public void OnPerkBuffsUpdated()
        {
            TryAddPlayerPerkUnlocksToSharedUnlocks(ServiceRegistry
                                                  .NetworkCharacter?.NetworkCharacterController
                                                  .localReferences.player);
        }
    }
}
