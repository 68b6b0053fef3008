/*
 * Saves the player's profile to PlayFab, writing each part under the key CloudProfileReader reads
 * it from. WriteProfile runs the part writers in a fixed order, and each one serialises its part
 * and hands the text to PushDataRequest, or to PushPlayerState for achievements. The methods
 * return nothing, so callers here get no result from a write. WritePerkLoadout and
 * WritePreservedSession are separate entry points that WriteProfile does not call.
 */
using SYSALIN.Profile;
using Gameplay.Perks;
using System.Collections.Generic;
using UnityEngine;
using static PlayFabResultHandler;

namespace SYSALIN.Cloud
{
	public static class CloudProfileWriter
	{
		public static void WriteProfile(PlayerProfile p)
		{
			WritePlayerProfileData(p.Profile);
			WritePlayerLoadout(p.PlayerLoadout);
			// Writes the active perk loadout index to the key read back as the active perk
			// loadout index.
			WriteActivePerkLoadout(p.Perks.ActiveLoudoutIndex);
			WriteShipLoadouts(p.ShipLoadouts);
			WritePlayerItemCollection(p.UnlockedItems, CollectionPlayfabNames.Consumable);
			WritePlayerAchievementsProgress(p.Achievements);
			WritePlayerClaimedAchievements(p.Achievements);
			WritePlayerTrackedMetrics(p.Metrics);
			WriteMetaquestCompletionTimes(p.Metaquests);
		}

		public static void WritePlayerProfileData(IPlayerProfileData profile)
		{
            PushDataRequest(CloudPlayerKeys.PlayerData, profile.ToJson());
		}

		public static void WritePlayerLoadout(IPlayerLoadoutData loadout)
		{
            PushDataRequest(CloudPlayerKeys.PlayerLoadout, loadout.ToJson());
		}

		/// <summary>
		/// Copies the profile's loadouts, or starts empty when there is no profile instance or perk
		/// data, drops any loadout with the same index and appends the new one; e.g. indexes 0, 1,
		/// 2 updated at 1 give 0, 2, 1.
		/// </summary>
		public static void WritePerkLoadout(int index, Dictionary<PerkBuff, int> perkLevels)
		{
			var key = CloudPlayerKeys.PlayerPerkLoadouts;
			// The key holds the list of loadouts, as the reader reads it: the profile's loadouts
			// with this one at its index.
			var loadouts = new List<PerkLoadout>(PlayerProfile.Instance?.Perks?.Loadouts ?? new List<PerkLoadout>());
			loadouts.RemoveAll(loadout => loadout.Index == index);
			loadouts.Add(new PerkLoadout(index, perkLevels));
			PushDataRequest(key, CloudSerializer.Serializer(loadouts));
		}

		public static void WriteActivePerkLoadout(int index)
		{
			Debug.LogError($"Writing Active Loadout {index}");
			var key = CloudPlayerKeys.ActivePlayerLoadout;
			// An index of 2 is written as "2", which LoadActiveLoadout parses back to 2.
			var output = index.ToString();
			PushDataRequest(key, output);
		}

		public static void WritePlayerItemCollection(ICategorisedCollection collection, string name)
		{
			// The collection name itself is the key, matching LoadPlayerItemCollection.
			var key = name;
			PushDataRequest(key, collection.ToJson());
		}

		public static void WriteShipLoadouts(IShipLoadoutController shipController)
		{
			// With no loadouts, only an empty ID list is written, so previously stored loadouts
			// are no longer listed.
			if(!shipController.HasAnyLoadout)
			{
				PushDataRequest(CloudPlayerKeys.ShipLoadoutProfileIDs, CloudSerializer.Serializer(new List<string>()));
				return;
			}
			var ids = new List<string>();
			foreach (var loadout in shipController.Loadouts)
			{
				ids.Add(loadout.PrimaryKey);
				// Each loadout is written under ShipLoadout + "_" + PrimaryKey, and its PrimaryKey
				// joins the ID list that LoadShipLoadouts walks.
				var key = CloudPlayerKeys.ShipLoadout + "_" + loadout.PrimaryKey;
				PushDataRequest(key, CloudSerializer.Serializer(loadout));
			}
			// The ID list is pushed after every loadout it names.
			PushDataRequest(CloudPlayerKeys.ShipLoadoutProfileIDs, CloudSerializer.Serializer(ids));
		}

		public static void WritePlayerAchievementsProgress(IPlayerAchievements achievements)
		{
			// Achievements go to player state rather than player data, under the key
			// LoadAchievements reads.
			var key = CloudPlayerStateKeys.Achievements;
			PushPlayerState(key, achievements.ToJson());
		}
		
		public static void WritePlayerClaimedAchievements(IPlayerAchievements achievements)
		{
			// Pushes the same serialised achievements to the same player-state key as
			// WritePlayerAchievementsProgress.
			var key = CloudPlayerStateKeys.Achievements;
			PushPlayerState(key, achievements.ToJson());
		}

		public static void WritePlayerTrackedMetrics(IPlayerTrackedMetrics metrics)
		{
            PushDataRequest(CloudPlayerKeys.Metrics, metrics.ToJson());
		}
		
		public static void WriteMetaquestCompletionTimes(IPlayerMetaquestData metaquestData)
		{
			PushDataRequest(CloudPlayerKeys.Metaquests, metaquestData.ToJson());
		}

		public static void WritePreservedSession(PreservedGameSession preservedSession)
		{
			Debug.LogError("Writing Preserved Game Session");
			// Stored under the key LoadPreservedSession reads.
			PushDataRequest(CloudPlayerKeys.PreservedSession, preservedSession.ToJson());
		}
	}
}
