/*
 * Turns each profile category into a SaveDataAsset, serializes it to indented JSON with
 * JsonUtility, and stores it in PlayerPrefs under a key beginning with "_SAVE_". Each method
 * writes exactly one key. None of them calls PlayerPrefs.Save, so when values reach disk is up to
 * Unity.
 */
using SYSALIN.Game;
using SYSALIN.Rewards;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	public static class PlayerProfileLocalSave
	{
		/// <summary>
		/// Writes to the same key as SavePlayerProfileData, so whichever of the two runs last
		/// determines the stored value.
		/// </summary>
		public static void SaveProfile(IPlayerProfile profile)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(profile);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_playerProfileData", serializedData);
		}

		public static void SavePreservedSession(PreservedGameSession preservedSessionPreservedSession)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(preservedSessionPreservedSession);

			string serializedData = JsonUtility.ToJson(save, true);
			// The key comes from the type name via nameof, so renaming PreservedGameSession
			// changes the key under which the session is stored.
			PlayerPrefs.SetString("_SAVE_" + nameof(PreservedGameSession), serializedData);
		}

		public static void SavePlayerMetrics(IPlayerTrackedMetrics profileMetrics)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(profileMetrics);

			string serializedData = JsonUtility.ToJson(save, true);
			// nameof here yields the parameter name, so the key is "_SAVE_profileMetrics" and
			// changes if the parameter is renamed.
			PlayerPrefs.SetString("_SAVE_" + nameof(profileMetrics), serializedData);
		}

		public static void SavePlayerAchievements(IPlayerAchievements profileAchievements)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(profileAchievements);

			string serializedData = JsonUtility.ToJson(save, true);
			// As above, the key is built from the parameter name: "_SAVE_profileAchievements".
			PlayerPrefs.SetString("_SAVE_" + nameof(profileAchievements), serializedData);
		}

		public static void SavePlayerProfileData(IPlayerProfileData data)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(data);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_playerProfileData", serializedData);
		}

		public static void SavePerks(IPlayerPerkData perks)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(perks);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_playerPerksData", serializedData);
		}

		/// <summary>
		/// Only each GUID's Id is kept, in collection order. An empty collection still writes an
		/// asset with an empty data list.
		/// </summary>
		public static void SavePlayerItemCollection(string name, IReadOnlyList<GUIDUnion> collection)
		{
			SaveDataAsset save = SaveDataUtility.CreateData();

			foreach (GUIDUnion guid in collection)
			{
				save.data.Add(guid.Id);
			}

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_" + name, serializedData);
		}

		/// <summary>
		/// Flattens rewards into a single int list and skips EXCHANGE rewards. Each reward adds its
		/// amount, then the length of its GUID string, then one int per character. For example,
		/// amount 3 with a GUID printing as "ab" adds 3, 2, 97, 98. The length field is what marks
		/// where each GUID ends.
		/// </summary>
		public static void SaveRewards(IReadOnlyList<RewardModel> collection)
		{
			List<int> items = new List<int>();

			foreach (RewardModel item in collection)
			{
				if (item.RewardType == RewardTypes.EXCHANGE)
					continue;

				int amount = item.Amount;
				string guid = item.Guid.ToString();

				items.Add(amount);
				items.Add(guid.Length);

				for (int ch = 0; ch < guid.Length; ch++)
					items.Add((int) guid[ch]);
			}

			SaveDataAsset save = SaveDataUtility.CreateData(items);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_playerRewards", serializedData);
		}

		public static void SaveShipLoadouts(IShipLoadoutController loadoutController)
		{
			SaveDataAsset save = SaveDataUtility.CreateData(loadoutController);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_playerLoadouts", serializedData);
		}

		/// <summary>
		/// Only each blocked entry's PlayFabID is stored, in list order.
		/// </summary>
		public static void SaveBlockList(IReadOnlyList<BlockedPlayerEntry> blockedPlayers)
		{
			SaveDataAsset save = SaveDataUtility.CreateData();

			foreach (var blockedPlayer in blockedPlayers)
			{
				save.data.Add(blockedPlayer.PlayFabID);
			}

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_blockedplayers", serializedData);
		}

		/// <summary>
		/// The keybind text, already JSON, passes through CreateJsonData and is then serialized
		/// again by JsonUtility before it is stored.
		/// </summary>
		public static void SaveCustomKeybinds(string json)
		{
			SaveDataAsset save = SaveDataUtility.CreateJsonData(json);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_customKeybinds", serializedData);
		}

		/// <summary>
		/// Same wrapping as SaveCustomKeybinds, but under a caller-chosen key.
		/// </summary>
		public static void SaveFile(string name, string text)
		{
			SaveDataAsset save = SaveDataUtility.CreateJsonData(text);

			string serializedData = JsonUtility.ToJson(save, true);
			PlayerPrefs.SetString("_SAVE_" + name, serializedData);
		}
	}
}
