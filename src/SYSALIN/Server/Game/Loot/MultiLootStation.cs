/*
 * Fills a row of carryable sockets with loot when the station starts. GetLoot rolls either the
 * loot table or, when that is absent, the custom roll list, seeded from the space's name and seed.
 * DistributeLoot spawns one carryable per socket in order and publishes the socket contents
 * through the space's SocketStates property. Removing an item with singleWithdrawal set drops the
 * loot table.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using ExitGames.Client.Photon;
using Gameplay.Loot;
using Opsive.UltimateCharacterController.Character;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.Loot;

namespace SYSALIN.Server.Game.Loot
{
    public class MultiLootStation : OrbitObject
    {
        [SerializeField] public bool singleWithdrawal;
        [SerializeField] public List<CarryablesSocket> itemSockets;
        [SerializeField] public LootTable lootTable;
        [SerializeField] public List<LootRollConfig> customLootTablesRolls=new List<LootRollConfig>();
        public int[] spawnedItemsTagsGuids;
        public ChangeResponsiveByte SocketStates;

        public override void Start()
        {
            base.Start();
            
            // SocketStates must exist before DistributeLoot, which writes the generated socket
            // states into it.
            SocketStates=new ChangeResponsiveByte(Space.OccupantEntity);
            for (var index = 0; index < itemSockets.Count; index++)
            {
                var itemSocket = itemSockets[index];
                itemSocket.locked = false;
                {
                    // Every socket is unlocked and subscribed, so any removal reaches ItemRemoved.
                    itemSocket.OnRemoveCarryable += ItemRemoved;
                }
            }

            DistributeLoot();
        }

        public void DistributeLoot()
        {
            var lootItems = GetLoot();
            var lootList = new List<SocketCarryable>(itemSockets.Count);
            var guidTagList = new List<int>();
            for (var i = 0; i < itemSockets.Count; i++)
            {
                // Loot item i goes into socket i. With 3 sockets and 2 items, sockets 0 and 1 are
                // filled and socket 2 gets an empty entry; items beyond the socket count are not
                // spawned.
                if (lootItems != null && i < lootItems.Count)
                {
                    var lootItem = lootItems[i];
                    var item = PoolSingleton.Instance.CreateCarryable( lootItem.GetCraftingGUID());
                    // A socket with no scale keeps the item at unit scale.
                    item.transform.localScale = itemSockets[i].socketScale==null?Vector3.one:itemSockets[i].socketScale.Value;
                    itemSockets[i].TryInsertCarryable(item);
                    lootList.Add(new SocketCarryable(itemSockets[i].name, new[]
                    {
                        item.transform
                    }));
                    // Records the first instantiation data value of each spawned item's
                    // PhotonView, in socket order; empty sockets add nothing.
                    guidTagList.Add(item.GetComponent<PhotonView>().InstantiationData[0].ToInt32());
                }
                else
                {
                    lootList.Add(new SocketCarryable(itemSockets[i].name,null));
                }
            }

            spawnedItemsTagsGuids = guidTagList.ToArray();
            Space.SetPropertyChange(SocketStates,SocketCarryableHelpers.GenerateSocketStates(lootList,Tag.Guid));
        }

        public void ItemRemoved(Gameplay.Carryables.ICarrier carrier, CarryableObject carryableObject)
        {
            // Only the table is cleared. A later GetLoot then falls back to the custom rolls, or
            // returns null if there are none.
            if(singleWithdrawal)
                lootTable = null;
        }

        public List<CraftableItemRef> GetLoot()
        {
            List<CraftableItemRef> craftableItemRefs = null;
            if (lootTable != null)
            {
                var supplier = new SeededRandomSupplier(Space.Tag.SpaceName, Space.Seed);
                craftableItemRefs = lootTable.GetLoot(supplier);
            }
            else
            {
                if (customLootTablesRolls != null && customLootTablesRolls.Count > 0)
                {
                    craftableItemRefs = LootHandler.GetCraftablesFromLootConfigList(customLootTablesRolls, Space.Tag.SpaceName,
                        Space.Seed);
                }
            }
            if(craftableItemRefs!=null)
                Debug.LogWarning("Loot was: "+craftableItemRefs.CompileString());
            return craftableItemRefs;
        }
    }
}
