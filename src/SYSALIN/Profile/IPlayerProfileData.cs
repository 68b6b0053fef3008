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
	}
}
