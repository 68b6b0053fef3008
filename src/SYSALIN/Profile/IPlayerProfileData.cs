using UnityEngine;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Client.UserData;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Core profile values; Xp, Rank and FavorRank are read-only here and change through methods.
	/// </summary>
	public interface IPlayerProfileData
	{
		string Version { get; set; }
		long Xp { get; }
		int Rank { get; }
		int FavorRank { get; }
		bool CompletedAwakening { get; set; }
		/// <summary>
		/// EULA and GDPR acceptance are stored as int versions.
		/// </summary>
		int EULAVersionAccepted { get; set; }
		int GDPRVersionAccepted { get; set; }
		int Tokens { get; set; }
		IReadOnlyList<QuestProgression> QuestProgressions { get; }
		List<GUIDUnion> SeenHints { get; }
		int ChallengeRunSeed { get; }
		void AddQuestProgress(QuestProgression progress);
		/// <summary>
		/// Returns a bool result from adding XP.
		/// </summary>
		bool AddXp(long amount);
		/// <summary>
		/// Pending XP is claimed separately from AddXp.
		/// </summary>
		void ClaimPendingXp();
		void SetNewChallengeRunSeed();
		/// <summary>
		/// Returns a bool result; HasSeenHint reads the same SeenHints list.
		/// </summary>
		bool SetHintSeen(Hint hint);
		bool HasSeenHint(Hint hint);

		/// <summary>
		/// The profile level, the same as Rank.
		/// </summary>
		int Level => Rank;

		string Nickname => string.Empty;

		/// <summary>
		/// The version the saved loadouts are in: Version read as a version number. A profile
		/// with none has nothing older to migrate, so it counts as the running game's version.
		/// </summary>
		System.Version LoadVersion => System.Version.TryParse(Version, out System.Version parsed) ? parsed : PlayerProfileData.RunningVersion();

		/// <summary>
		/// Stores the version the loadouts were migrated to, which LoadVersion then reads.
		/// </summary>
		void SetLoadoutVersion(System.Version version)
		{
			Version = version.ToString();
		}

		/// <summary>
		/// The highest total perk cost an equipped perk loadout may have.
		/// </summary>
		int PerkLimit => 0;

		/// <summary>
		/// The table that fallback perks are drawn from.
		/// </summary>
		string TimelineTableId => string.Empty;

		GUIDUnion CurrentHelmetGuid => GUIDUnion.Empty;
		GUIDUnion CurrentSuitGuid => GUIDUnion.Empty;
		GUIDUnion CurrentProjectionGuid => GUIDUnion.Empty;
		GUIDUnion CurrentJetpackGuid => GUIDUnion.Empty;
		GUIDUnion CurrentJetpackTrailGuid => GUIDUnion.Empty;
		GUIDUnion CurrentChestGuid => GUIDUnion.Empty;
		GUIDUnion CurrentColorSchemeGuid => GUIDUnion.Empty;
		GUIDUnion CurrentShoulderGuid => GUIDUnion.Empty;
		GUIDUnion CurrentDefaultFlashlightGuid => GUIDUnion.Empty;

		/// <summary>
		/// Puts the item into the current slot its kind belongs to.
		/// </summary>
		void ForceSetItem(string itemId)
		{
		}

		/// <summary>
		/// When the player last logged in and out, how many games they started, and whether the
		/// last save failed and why. Layers that keep none of these read the defaults.
		/// </summary>
		System.DateTime LastLoggedIn { get => default; set { } }
		System.DateTime LastLoggedOut { get => default; set { } }
		int GameStarts { get => 0; set { } }
		bool LastSaveError { get => false; set { } }
		string LastSaveErrorMessage { get => string.Empty; set { } }

		void SaveProfile()
		{
			PlayerProfileLocalSave.SavePlayerProfileData(this);
		}
	}
}
