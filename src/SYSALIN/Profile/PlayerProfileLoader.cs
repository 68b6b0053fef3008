using SYSALIN.Game;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Takes the profile held by the PlayFab player manager on Awake and saves it on quit.
	/// </summary>
	public class PlayerProfileLoader : MonoBehaviour
	{
		public PlayerProfile profile;

		public static bool IsResettingProfile;

		public void Awake()
		{
			PlayFabPlayerManager.Login(false);
			profile = PlayFabPlayerManager.PlayerProfile;
		}

		/// <summary>
		/// The profile is saved (to where it was loaded from) as the game quits.
		/// </summary>
		public void OnApplicationQuit()
		{
			PlayerProfile.instance?.OnQuit();
		}

		public static void Reload()
		{
			// A cloud profile reloads from the cloud; any other must be a LocalPlayerProfile.
			if (PlayerProfile.instance is SYSALIN.Cloud.CloudLocalProfile cloud)
			{
				cloud.LoadCloudProfile();
				return;
			}
			LocalPlayerProfile profile = (LocalPlayerProfile)PlayerProfile.instance;
			profile.LoadProfile();
		}

		public static void ConfigureFreshProfile(PlayerProfile profile)
		{
			// Move any profiling stuff into here when the profile is initialized
			// This ensures if the profile is reloaded or reset. A fresh clean state
			// will occur.
			CollectionsManager.QueueUnseenCollectible(profile.Perks.PerkLoadout[0]);
			// Requires at least three perks in the loadout or these indexes throw.
			CollectionsManager.QueueUnseenCollectible(profile.Perks.PerkLoadout[1]);
			CollectionsManager.QueueUnseenCollectible(profile.Perks.PerkLoadout[2]);

			profile.Profile.GameStarts++;
		}

		public static void ResetProfile()
		{
			// NOTE: so. This can eventually be streamlined. However it is being left
			// like this for the time being while this resolved. First we reset
			// profile data for fresh data then we save that and refetch it from local / cloud

			IsResettingProfile = true;

			// Only these sections are blanked; rewards, achievements, metrics, block list,
			// preserved session and key bindings keep their saved values.
			PlayerPrefs.SetString("_SAVE_playerProfileData", "");
			PlayerPrefs.SetString("_SAVE_playerLoadout", "");
			PlayerPrefs.SetString("_SAVE_unlocks", "");
			PlayerPrefs.SetString("_SAVE_unseen", "");
			PlayerPrefs.SetString("_SAVE_playerLoadouts", "");
			PlayerPrefs.SetString("_SAVE_playerPerksData", "");

			AchievementTracker.PurgeTrackerData();

			// Logout, login, reload profile

			PlayFabPlayerManager.Logout();
			// Signing in again reloads the profile from the now blank keys.
			PlayFabPlayerManager.Login(true);
		}
	}
}
