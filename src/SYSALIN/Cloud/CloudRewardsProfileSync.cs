using System.Collections.Generic;
using SYSALIN.Profile;
using SYSALIN.Rewards;

namespace SYSALIN.Cloud
{
	/// <summary>
	/// Layer in the rewards chain: passes everything to the next layer and uploads the rewards
	/// (the amount held of each) when they change.
	/// </summary>
	public class CloudRewardsProfileSync : ChainOfResponsibility<IPlayerRewardsCollection>, IPlayerRewardsCollection
	{
		public CollectionEvents Events => _successor?.Events;
		
		public void AddItem(RewardModel item)
		{
			_successor.AddItem(item);
			Upload();
		}

		public IReadOnlyList<RewardModel> GetAllItems()
		{
			return _successor.GetAllItems();
		}

		public int GetAmountOf(GUIDUnion guid)
		{
			return _successor.GetAmountOf(guid);
		}

		public void RemoveItem(RewardModel item)
		{
			_successor.RemoveItem(item);
			Upload();
		}

		public bool DoExchange(LootExchangeInfo exchange)
		{
			bool exchanged = _successor.DoExchange(exchange);
			if (exchanged)
			{
				Upload();
			}
			return exchanged;
		}

		public bool CanExchange(LootExchangeInfo exchange)
		{
			return _successor.CanExchange(exchange);
		}

		/// <summary>
		/// Writes the amount held of each reward under the rewards key, as the reader reads it.
		/// </summary>
		public void Upload()
		{
			var amounts = new Dictionary<GUIDUnion, int>();
			foreach (var reward in GetAllItems())
			{
				amounts[reward.Guid] = reward.Amount;
			}
			PlayFabResultHandler.PushDataRequest(CloudPlayerKeys.Rewards, Newtonsoft.Json.JsonConvert.SerializeObject(amounts));
		}
	}
}
