/*
 * Tracks stackable reward amounts per GUID in a dictionary and raises collection events whenever
 * items are added or removed. An exchange first checks that every input is held in sufficient
 * amount, then removes the inputs and adds the outputs. GetAllItems rebuilds RewardModel objects
 * from the dictionary for saving and validation.
 */
using SYSALIN.Rewards;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
    public partial class PlayerRewardsCollection : IPlayerRewardsCollection
    {
        public CollectionEvents Events => events;
        public CollectionEvents events = new CollectionEvents();

        public Dictionary<GUIDUnion, int> rewards = new Dictionary<GUIDUnion, int>();

        public IReadOnlyList<RewardModel> GetAllItems()
        {
            List<RewardModel> result = new List<RewardModel>();

            foreach (var item in rewards)
            {
                result.Add(new RewardModel(item.Key, item.Value));
            }

            return result;
        }

        /// <summary>
        /// A GUID that is not present yields 0, because TryGetValue leaves amount at its default.
        /// </summary>
        public int GetAmountOf(GUIDUnion guid)
        {
            rewards.TryGetValue(guid, out int amount);

            return amount;
        }

        /// <summary>
        /// Amounts stack onto an existing entry, so holding 2 and adding 3 leaves 5. The ItemAdded
        /// event fires in both branches.
        /// </summary>
        public void AddItem(RewardModel reward)
        {
            if (rewards.ContainsKey(reward.Guid))
                rewards[reward.Guid] += reward.Amount;
            else
                rewards[reward.Guid] = reward.Amount;

            events.ItemAdded?.Invoke(reward.Guid);
        }

        /// <summary>
        /// Throws if the GUID is absent. The entry is removed only when its count lands on exactly
        /// 0.
        /// </summary>
        public void RemoveItem(RewardModel reward)
        {
            if (!rewards.ContainsKey(reward.Guid))
                throw new System.Exception($"Trying to remove item, but the player does not have this item. {reward.Guid.ToString()}");

            rewards[reward.Guid] -= reward.Amount;
            
            if(rewards[reward.Guid] == 0)
                rewards.Remove(reward.Guid);

            events.ItemRemoved?.Invoke(reward.Guid);
        }

        /// <summary>
        /// Each input is compared on its own against current holdings. An exchange with no inputs
        /// is always allowed.
        /// </summary>
        public bool CanExchange(LootExchangeInfo exchange)
        {
            foreach (var entry in exchange.Inputs)
            {
                int owned = GetAmountOf(entry.ItemGuid);

                if (owned < entry.Amount)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false without changing anything when CanExchange fails. Otherwise inputs are
        /// removed before rewards are added, so a GUID that is both input and output is consumed
        /// first.
        /// </summary>
        public bool DoExchange(LootExchangeInfo exchange)
        {
            if (!CanExchange(exchange)) return false;

            foreach (var entry in exchange.Inputs)
            {
                int owned = GetAmountOf(entry.ItemGuid);

                if (owned < entry.Amount)
                    return false;

                RemoveItem(new RewardModel(entry.ItemGuid, entry.Amount));
            }

            foreach (var entry in exchange.Rewards)
            {
                AddItem(new RewardModel(entry.ItemGuid, entry.Amount));
            }

            return true;
        }

        /// <summary>
        /// Clearing raises no ItemRemoved events.
        /// </summary>
        public void Clear()
        {
            rewards.Clear();
        }
    }
}
