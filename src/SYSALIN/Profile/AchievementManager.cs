using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Keeps the saved achievement progress in line with the achievements the game has.
	/// </summary>
	public static class AchievementManager
	{
		/// <summary>
		/// Revokes saved achievements that no loaded achievement container lists any more; does
		/// nothing while no profile or no container is loaded.
		/// </summary>
		public static void ValidateSavedTrackerData()
		{
			IPlayerAchievements achievements = PlayerProfile.instance?.Achievements;
			AchievementContainer container = AchievementContainer.Instance;

			if (achievements?.CompletedAchievements == null || container == null)
			{
				return;
			}

			foreach (GUIDUnion achievement in new List<GUIDUnion>(achievements.CompletedAchievements))
			{
				if (!container.HasAssetWithGuid(achievement))
				{
					achievements.Revoke(achievement);
				}
			}
		}
	}
}
