/*
 * A player's reward items: listing them, counting one item, adding and removing items, checking
 * and performing loot exchanges, and collection events.
 */
using SYSALIN.Profile;
using SYSALIN.Rewards;
using ResourceAssets;
using System.Collections.Generic;

namespace SYSALIN.Profile
{
	public interface IPlayerRewardsCollection
	{
		IReadOnlyList<RewardModel> GetAllItems();
		int GetAmountOf(GUIDUnion item);
		void AddItem(RewardModel item);
		void RemoveItem(RewardModel item);
		bool CanExchange(LootExchangeInfo exchange);
		bool DoExchange(LootExchangeInfo exchange);

		CollectionEvents Events { get; }
	}
}
