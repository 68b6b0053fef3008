using System;
using System.Collections.Generic;
using System.Linq;
using UI.LoadoutTerminal;

namespace UI.Fabricator
{
    /// <summary>
    /// The shop panel's order queue, its filters, and the player's commodity amounts it listens to.
    /// </summary>
    public partial class ShopPanelController
    {
        /// <summary>
        /// The blueprints queued for making, in order, each with how many are wanted.
        /// </summary>
        public class ShopQueue
        {
            public readonly List<FabricationQueueItem> List = new List<FabricationQueueItem>();

            /// <summary>
            /// Raised after the queue changed.
            /// </summary>
            public Action OnChanged;

            public bool Contains(Fabricateable blueprint) => List.Any(entry => Equals(entry.item, blueprint));

            /// <summary>
            /// Queues the blueprint once; a blueprint already queued stays as it is.
            /// </summary>
            public void Add(Fabricateable blueprint)
            {
                if (Contains(blueprint))
                    return;

                List.Add(new FabricationQueueItem { item = blueprint, quantity = 0 });
                OnChanged?.Invoke();
            }

            public void Remove(Fabricateable blueprint)
            {
                if (List.RemoveAll(entry => Equals(entry.item, blueprint)) > 0)
                    OnChanged?.Invoke();
            }

            /// <summary>
            /// Drops entries without a blueprint and tells the listeners.
            /// </summary>
            public void RebuildList()
            {
                List.RemoveAll(entry => entry == null || entry.item == null);
                OnChanged?.Invoke();
            }
        }

        /// <summary>
        /// The most of a commodity one order may use.
        /// </summary>
        public class CommodityAmountSettings
        {
            public int MaxAmount;
        }

        /// <summary>
        /// The marketplace filters the shop knows by name.
        /// </summary>
        public class MarketplaceTypes
        {
            public readonly HashSet<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public bool CheckName(string name) => !string.IsNullOrEmpty(name) && Names.Contains(name);

            /// <summary>
            /// The known filter of that name, or an empty one.
            /// </summary>
            public string GetType(string name) => CheckName(name) ? Names.First(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) : string.Empty;
        }

        public readonly ShopQueue Queue = new ShopQueue();

        public MatchesNameFilter MatchesAmount = new MatchesNameFilter(string.Empty);

        public MatchesNameFilter MatchesRarity = new MatchesNameFilter(string.Empty);

        public CommodityAmountSettings CommodityAmount = new CommodityAmountSettings();

        public MarketplaceTypes _marketplaceType = new MarketplaceTypes();

        /// <summary>
        /// The marketplace filter applied; empty for none.
        /// </summary>
        public string Type = string.Empty;

        private MatchesNameFilter matches = new MatchesNameFilter(string.Empty);

        private readonly Dictionary<(PlayerInventory, string, Action<int>), int> commodityListeners = new Dictionary<(PlayerInventory, string, Action<int>), int>();

        /// <summary>
        /// Raised after the shop's lists changed.
        /// </summary>
        public event Action OnShopUpdated;

        /// <summary>
        /// The name filter; setting it redraws the lists and tells the listeners.
        /// </summary>
        public MatchesNameFilter Matches
        {
            get => matches;
            set
            {
                matches = value ?? new MatchesNameFilter(string.Empty);
                if (shopCategories != null)
                    Refresh();
                OnShopUpdated?.Invoke();
            }
        }

        public PurchasableItem Selected => SelectedItem;

        /// <summary>
        /// Each queued blueprint by itself.
        /// </summary>
        public Dictionary<Fabricateable, FabricationQueueItem> QueueItemList =>
            Queue.List.Where(entry => entry.item != null).GroupBy(entry => entry.item).ToDictionary(group => group.Key, group => group.First());

        /// <summary>
        /// What the queue costs: each blueprint's cost times how many are wanted.
        /// </summary>
        public int PendingCost => Queue.List.Where(entry => entry.item != null).Sum(entry => entry.item.Cost * entry.quantity);

        /// <summary>
        /// Calls the listener with the commodity's amount now and again whenever CheckCommodityAmounts
        /// finds it changed.
        /// </summary>
        public void AddCommodityAmountListener(PlayerInventory inventory, string commodity, Action<int> listener)
        {
            if (inventory == null || listener == null)
                return;

            int amount = inventory.GetAmount(commodity);
            commodityListeners[(inventory, commodity, listener)] = amount;
            listener(amount);
        }

        public void RemoveCommodityAmountListener(PlayerInventory inventory, string commodity, Action<int> listener)
        {
            commodityListeners.Remove((inventory, commodity, listener));
        }

        /// <summary>
        /// Tells each listener whose commodity amount changed since it was last told.
        /// </summary>
        public void CheckCommodityAmounts()
        {
            foreach (var key in commodityListeners.Keys.ToList())
            {
                int amount = key.Item1.GetAmount(key.Item2);
                if (commodityListeners[key] == amount)
                    continue;

                commodityListeners[key] = amount;
                key.Item3(amount);
            }
        }
    }
}
