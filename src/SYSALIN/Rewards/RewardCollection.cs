/*
 * Keeps one running count per reward id in a dictionary. Add merges a reward into the count
 * already stored for its id, Remove drops an entry or overwrites its count, and GetAllItems copies
 * the entries out as new RewardModel objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SYSALIN.Rewards
{
    public class RewardCollection
    {
        /// <summary>The collection itself, for code that adds to it through this name.</summary>
        public RewardCollection Rewards => this;

        public Dictionary<GUIDUnion, int> rewards = new Dictionary<GUIDUnion, int>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<RewardModel> GetAllItems()
        {
            // Builds new RewardModel objects on every call, so changing a returned item leaves the
            // stored counts unchanged.
            return rewards.Select(x => new RewardModel { Guid = x.Key, Quantity = x.Value }).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(RewardModel reward)
        {
            // Matches by comparing each key's Value with the reward's Guid. When nothing matches,
            // FirstOrDefault returns a default pair whose Value is 0, so the else branch stores a
            // new entry.
            var item = rewards.Where(x => x.Key.Value == reward.Guid).FirstOrDefault();
            if (item.Value > 0)
            {
                rewards[item.Key] += reward.Quantity;
            }
            else
            {
                rewards[reward.Guid] = reward.Quantity;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(RewardModel reward)
        {
            // A Quantity of 0 deletes the entry, and any other Quantity replaces the stored count:
            // a stored 5 with Quantity 2 becomes 2.
            if (reward.Quantity == 0)
            {
                rewards.Remove(reward.Guid);
            }
            else
            {
                rewards[reward.Guid] = reward.Quantity;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            rewards.Clear();
        }
    }
}
