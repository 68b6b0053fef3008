using System.Collections.Generic;
using SYSALIN.Profile;
using SYSALIN.Rewards;

namespace SYSALIN.Cloud
{
	/// <summary>
	/// Layer in the rewards chain; reads return empty results and writes do nothing.
	/// </summary>
	public class CloudRewardsProfileSync : ChainOfResponsibility<IPlayerRewardsCollection>, IPlayerRewardsCollection
	{
		public CollectionEvents Events { get; }
		
		public void AddItem(RewardModel item)
		{
		}

		public IReadOnlyList<RewardModel> GetAllItems()
		{
			// A new empty list on every call, so callers get zero items and can change the list
			// freely.
			return new List<RewardModel>();
		}

		public int GetAmountOf(GUIDUnion guid)
		{
			return 0;
		}

		public void RemoveItem(RewardModel item)
		{
		}

		public bool DoExchange(LootExchangeInfo exchange)
		{
			return false;
		}

		/// <summary>
		/// Always false, so no exchange is ever allowed through this layer.
		/// </summary>
		public bool CanExchange(LootExchangeInfo exchange)
		{
			return false;
		}

		public void Upload()
		{
		}
	}
}
