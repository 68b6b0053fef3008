namespace SYSALIN.Profile
{
	/// <summary>
	/// Grants collection entries to the current profile.
	/// </summary>
	public static class CollectionsManager
	{
		/// <summary>
		/// Marks the achievement completed on the current profile; without a profile nothing
		/// happens.
		/// </summary>
		public static void UnlockAchievement(GUIDUnion achievement)
		{
			PlayerProfile.instance?.Achievements?.Unlock(achievement);
		}

		/// <summary>
		/// Marks the perk unseen on the current profile, so it is shown as new.
		/// </summary>
		public static void QueueUnseenCollectible(GlobalUpgradeDef collectible)
		{
			if (collectible != null)
			{
				PlayerProfile.instance?.Unseen?.TryUnlock(collectible.Guid);
			}
		}
	}
}
