using System;
using SYSALIN.Game;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Repair;
using SYSALIN.Objects;
using SYSALIN.Game.Player;
using Gameplay.Factory;
using JetBrains.Annotations;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Ship.Hull;
using Sirenix.OdinInspector;
using Gameplay.Carryables;

/// <summary>
/// Holds a fabricator's craft data, socket item and operating flag, hands on what enters or
/// leaves the fabricator's socket and recycles it; most other operations below have empty bodies.
/// </summary>
public class FabricatorData
{
    public CraftData CraftingData;
    public CarryableFactoryLogic logic;

    public Action<PurchasableItem> OnFabricatorSocketItemChanged;
    public Action<bool> InsertedItemWasBlankCrate;
    public PurchasableItem SocketItem;

    /// <summary>
    /// The fabricator's socket the item in it was put into.
    /// </summary>
    public ICarrier Socket;

    /// <summary>
    /// Reveals the shop's items to the players as the fabricator unlocks them.
    /// </summary>
    public ItemRevealer Revealer;

    /// <summary>
    /// The station the revealer shows the fabricator's items on.
    /// </summary>
    public ShelfStation ShelfStation;

    /// <summary>
    /// The alloy each fabricator tier needs, by tier index.
    /// </summary>
    public System.Collections.Generic.List<int> metalsRequiredByIndex = new System.Collections.Generic.List<int>();

    /// <summary>
    /// The state of each tier's printing slot, by tier index.
    /// </summary>
    public System.Collections.Generic.List<TierHandler> tierHandlers = new System.Collections.Generic.List<TierHandler>();

    /// <summary>
    /// The least of each material that printing an item from the source has used, by source.
    /// </summary>
    public readonly System.Collections.Generic.Dictionary<GUIDUnion, System.Collections.Generic.List<double>> materialMinimumUseds =
        new System.Collections.Generic.Dictionary<GUIDUnion, System.Collections.Generic.List<double>>();

    /// <summary>
    /// The recorded minimum material uses of the source; null when none are recorded.
    /// </summary>
    public System.Collections.Generic.List<double> GetMaterialMinimumUseds(GUIDUnion source)
    {
        materialMinimumUseds.TryGetValue(source, out var uses);
        return uses;
    }

    /// <summary>
    /// One tier's printing slot and what it holds.
    /// </summary>
    public class TierHandler
    {
        public TierState state = new TierState();
    }

    /// <summary>
    /// Whether a tier's slot holds only the default item.
    /// </summary>
    public class TierState
    {
        public bool IsDefaultItem = true;
    }

    public bool _operating;
    public Action<bool> OnWorkingChanged;

    public bool Operating
    {
        get => _operating;

        set
        {
            // Guard so OnWorkingChanged fires only on a real change; setting the same value twice
            // raises no event.
            if (_operating != value)
            {
                _operating = value;
                OnWorkingChanged?.Invoke(_operating);
            }
        }
    }

    public void TryRemove()
    {
    }

    public void TryInsert(CarryableObject x)
    {
        
    }

    public void OnRecyclerStateChanged(CarryableFactoryProcessState obj)
    {
        // Any recycler state change drops the current craft data, whatever the new state is.
        CraftingData = null;
    }

    public void OnPrintStateChanged(CarryableFactoryProcessState obj)
    {
        Operating = obj != CarryableFactoryProcessState.Idle;
    }

    public bool CanPrint(PurchasableItem item)
    {
        // Always false, so nothing can be printed through this class.
        return false;
    }

    public void PrintNow(PurchasableItem item)
    {
    }

    public void InscribeNow(PurchasableItem item, PurchasableItem socketItem)
    {
    }

    public void RecyclableItemInserted(PurchasableItem item)
    {
        
    }

    /// <summary>
    /// Pays the local player the item's recycle value in alloy, as far as the inventory has room,
    /// and takes the item out of the socket for good.
    /// </summary>
    public void RecycleNow(PurchasableItem item)
    {
        PlayerInventory inventory = GameManager.Instance.LocalPlayer.InventoryController.Inventory;
        inventory.Amounts["Alloy"] = inventory.GetAmount("Alloy") + Mathf.Min(item.RecalculateAuctionProfit(), inventory.RemainingSpace("Alloy"));
        CarryableObject carryable = Socket.Payload;
        Socket.TryReleaseCarryable();
        carryable.Destroy();
    }

    public void TryAddEntry(GUIDUnion carryableGuid)
    {
        
    }

    public void OnSocketCarryableRemoved(ICarrier a, CarryableObject b)
    {
        OnFabricatorSocketItemChanged?.Invoke(null);
    }

    /// <summary>
    /// Hands on the carryable put into the socket as the shop lists it, with the blueprint of the
    /// same id among the loaded assets.
    /// </summary>
    public void OnSocketCarryableAdded(ICarrier a, CarryableObject x, ICarrier b)
    {
        Socket = a;
        GUIDUnion guid = x.ContainerGuid;
        OnFabricatorSocketItemChanged?.Invoke(new PurchasableItem
        {
            GUID = guid,
            CraftingRules = ItemRevealer.GetOrCreateItemCraftRules(guid),
            Context = ItemRevealer.GetOrCreateItemContext(guid),
            Category = ItemRevealer.GetOrCreateItemCategory(guid),
            itemDef = System.Array.Find(Resources.FindObjectsOfTypeAll<Fabricateable>(), blueprint => blueprint.AssetGUID == guid)
        });
    }
}
