/*
 * A player's achievement record, which tracks achievements as completed and as claimed, exposes
 * both lists, and can be saved or reset. IsUnlocked and Unlock simply forward to IsCompleted and
 * SetAchievementComplete.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using SYSALIN.Ship;
using SYSALIN.Profile;
using ResourceAssets;

namespace SYSALIN.Profile
{
	public interface IPlayerAchievements
	{
		List<GUIDUnion> CompletedAchievements { get; }
		void SetAchievementComplete(GUIDUnion achievement);
		bool IsCompleted(GUIDUnion achievement);
		bool Claim(GUIDUnion achievement);
		bool IsClaimed(GUIDUnion achievement);
		List<GUIDUnion> ClaimedAchievements { get; }
		void Save();
		void Reset();

		bool IsUnlocked(GUIDUnion achievement) => IsCompleted(achievement);

		void Unlock(GUIDUnion achievement)
		{
			SetAchievementComplete(achievement);
		}

		/// <summary>
		/// Takes the achievement back: it is neither completed nor claimed afterwards.
		/// </summary>
		void Revoke(GUIDUnion achievement)
		{
			// A null list is skipped, and List.Remove drops only the first match and does nothing
			// when the achievement is absent.
			CompletedAchievements?.Remove(achievement);
			ClaimedAchievements?.Remove(achievement);
		}
	}
}
