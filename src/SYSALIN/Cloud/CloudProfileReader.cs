/*
 * Reads a player's saved profile from PlayFab, one stored key at a time, and turns each stored
 * value into the matching profile object. GetProfile calls every Load method in turn and packs the
 * results into a PlayerData. Most values are read as strings through
 * PlayFabResultHandler.GetPlayerData and parsed by each type's FromJson, while achievements come
 * from player state instead. Where nothing is stored, several loaders build defaults: an active
 * loadout index of 0, an item collection seeded from the asset library, and a single perk loadout
 * at index 0 built from the PlayerPerks key.
 */
using SYSALIN.Profile;
using Gameplay.Perks;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ResourceAssets;
using UnityEngine;
using static PlayFabResultHandler;
using Object = UnityEngine.Object;

namespace SYSALIN.Cloud
{
	public static class CloudProfileReader
	{
		public static async Task<PlayerData> GetProfile()
		{
			// Each await finishes before the next load starts, so the thirteen loads below run
			// strictly in sequence.
			var loadout = await LoadPlayerLoadout();
			var shipLoadouts = await LoadShipLoadouts();
			var inventory = await LoadPlayerItemCollection(CollectionPlayfabNames.Consumable);
			var profile = await LoadPlayerProfileData();
			var perks = await LoadPerkLoadouts();
			var activePerkLoadout = await LoadActiveLoadout();
			var perkData = new PlayerPerkData(perks, activePerkLoadout);
			var rewards = await LoadRewards();
			var achievements = await LoadAchievements();
			var metrics = await LoadMetrics();
			var metaquests = await LoadMetaquests();
			var preserved = await LoadPreservedSession();
			var blockList = await LoadPlayerBlockList();

			return new PlayerData(
				profile: profile,
				loadout: loadout, 
				items: inventory,
				perks: perkData,
				shipLoadouts: shipLoadouts,
				rewards: rewards,
				achievements: achievements,
				metrics: metrics,
				metaquests: metaquests,
				preservedSession: preserved, blockList);
		}

		/// <summary>
		/// Parses the stored active perk loadout index with the invariant culture; e.g. a stored
		/// "2" gives 2, while a missing value or text such as "x" gives 0.
		/// </summary>
		public static async Task<int> LoadActiveLoadout()
		{
			var result = await PlayFabResultHandler.GetPlayerData<string>(CloudPlayerKeys.ActivePlayerLoadout);
			if(int.TryParse(result, NumberStyles.Integer, CultureInfo.InvariantCulture, out var output))
				return output;
			return 0;
		}
		
		public static async Task<PlayerRewardsCollection> LoadRewards()
		{
			var result = await GetPlayerData<string>(CloudPlayerKeys.Rewards);
			return PlayerRewardsCollection.FromJson(result);
		}

		public static async Task<PlayerAchievements> LoadAchievements()
		{
			// Achievements come from player state, not player data, under the same key
			// WritePlayerAchievementsProgress pushes with PushPlayerState.
			var playerState = await GetPlayerState<string>(CloudPlayerStateKeys.Achievements);
			var sessionTags = new List<GUIDUnion>();
			// An empty or missing state leaves the tag list empty, so the result always holds a
			// list.
			if (!string.IsNullOrEmpty(playerState)) sessionTags.AddRange(PlayerAchievements.FromJson(playerState));
			return new PlayerAchievements(tags: sessionTags);
		}

		public static async Task<PlayerTrackedMetrics_v2> LoadMetrics()
		{
			var result = await GetPlayerData<string>(CloudPlayerKeys.Metrics);
			return PlayerTrackedMetrics_v2.FromJson(result);
		}
		
		public static async Task<PlayerMetaquestData> LoadMetaquests()
		{
			var result = await GetPlayerData<string>(CloudPlayerKeys.Metaquests);
			return PlayerMetaquestData.FromJson(result);
		}

		public static async Task<PlayerPreservedSessionData> LoadPreservedSession()
		{
			var result = await GetPlayerData<string>(CloudPlayerKeys.PreservedSession);
			return PlayerPreservedSessionData.FromJson(result);
		}
		
		public static async Task<PlayerBlockListData> LoadPlayerBlockList()
		{
            var result = await GetPlayerData<string>(CloudPlayerKeys.PlayerBlockList);
            return PlayerBlockListData.FromJson(result);
		}

		public static async Task<PlayerProfileData> LoadPlayerProfileData()
		{
            var result = await GetPlayerData<string>(CloudPlayerKeys.PlayerData);
            return PlayerProfileData.FromJson(result);
		}

		/// <summary>
		/// The default items for the collection are the assets of every container whose
		/// CollectionPlayfabName equals name.
		/// </summary>
		public static async Task<CategorisedItemCollection> LoadPlayerItemCollection(string name)
		{
			var collection = new CategorisedItemCollection();
			
			var items = new List<GUIDUnion>();
            foreach (var assetContainer in AddressableAssetLibrary.CollectionsLibrary.AssetContainers)
            {
                if (assetContainer.CollectionPlayfabName == name)
                {
                    items.Add(assetContainer.GetAssetGuid());
                }
            }
            
            // The stored collection is the player's data under the collection name, as
            // CloudProfileWriter.WritePlayerItemCollection writes it.
            var output = await PlayFabResultHandler.GetPlayerData<string>(name);
			// Stored JSON is loaded first, and any default item it lacks is added through
			// Modify(item, 1); e.g. defaults A and B with stored {A} adds only B. With nothing
			// stored, the collection is reset to just the default items.
			if (!string.IsNullOrEmpty(output))
			{
				collection.LoadJson(output);
				foreach (var item in items)
				{
					if(!collection.Contains(item))
						collection.Modify(item, 1);
				}
			}
			else 
				collection.Reset(null, items);
			
			return collection;
		}

		public static async Task<PlayerLoadoutData> LoadPlayerLoadout()
		{
			var output = await PlayFabResultHandler.GetPlayerData<string>(CloudPlayerKeys.PlayerLoadout);
			return new PlayerLoadoutData(output);
		}

		/// <summary>
		/// Returns an empty dictionary when the PlayerPerks key holds nothing; LoadPerkLoadouts
		/// calls this only when the loadout list key is empty.
		/// </summary>
		public static async Task<Dictionary<GUIDUnion, int>> TryLoadOldPerks()
		{
			var dict = new Dictionary<GUIDUnion, int>();
			
			var output = await PlayFabResultHandler.GetPlayerData<string>(CloudPlayerKeys.PlayerPerks);

			if(string.IsNullOrEmpty(output))
				return dict;
			
			var perkLoadout = PerkLoadout.FromJson(output).PerkLevels;
			
			dict = perkLoadout;
			
			return dict;
		}

		public static async Task<List<PerkLoadout>> LoadPerkLoadouts()
		{
			var output = await PlayFabResultHandler.GetPlayerData<string>(CloudPlayerKeys.PlayerPerkLoadouts);
			
			var loadouts = new List<PerkLoadout>();

			if (!string.IsNullOrEmpty(output))
			{
				loadouts = CloudSerializer.Deserializer(output) as List<PerkLoadout>;
			}
			else
			{
				// Without a stored list, one loadout at index 0 is built from the PlayerPerks
				// levels, which may be empty.
				var perkLevels = await TryLoadOldPerks();
				var perkLoadout = new PerkLoadout(0, perkLevels);
				loadouts.Add(perkLoadout);
			}

			return loadouts;
		}

		public static async Task<PlayerShipLoadoutData> LoadShipLoadouts()
		{
			var shipLoadouts = new List<ShipLoadoutProfile>();
			
			// The ID list names each stored ship loadout; a null list yields no loadouts.
			var ids = await PlayFabResultHandler.GetPlayerData<List<string>>(CloudPlayerKeys.ShipLoadoutProfileIDs);
			if (ids != null)
				foreach (var id in ids)
				{
					// Each loadout sits under its own key, ShipLoadout + "_" + id, as
					// WriteShipLoadouts writes it, and is fetched one ID at a time in list order.
					var output = await PlayFabResultHandler.GetPlayerData<string>(CloudPlayerKeys.ShipLoadout + "_" + id);
					var loadoutProfile = (ShipLoadoutProfile)CloudSerializer.Deserializer(output);
					shipLoadouts.Add(loadoutProfile);
				}
			
			return new PlayerShipLoadoutData(shipLoadouts);
		}
	}
}
