/*
 * Logs a player in from a PlayerData object: SetUpProfile wraps each data section in sync objects
 * linked through _successor and points the profile handler at this profile. For each section, when
 * the data's value is null, the property's current value is wrapped instead. LoadCloudProfile
 * awaits the cloud load and either applies the result or, when nothing comes back, saves the
 * current data locally. OnQuit saves the loadout and then this profile to the cloud.
 */
using SYSALIN.Profile;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Cloud {
	public partial class CloudLocalProfile : PlayerProfile {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudLocalProfile() {
			// Only InitBase runs here, so none of the sync wrappers from SetUpProfile are
			// installed.
			InitBase(new PlayerData());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudLocalProfile(PlayerData data) {
			InitBase(data);
			// InitBase runs first, so the ?? fallbacks in SetUpProfile read the properties as
			// InitBase left them.
			SetUpProfile(data);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnQuit() {
			LoadoutFunctions.SaveCurrentLoadout();
			CloudSaveManager.SavePlayerProfile(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProfile() {
			// Writes fixed values straight to the properties and Data, bypassing SetUpProfile and
			// its sync wrappers.
			Level = 1;
			Team = 2;
			Name = "TestUser";
			Data.Wins = 993;
			Data.Losses = 967;
			Prestige = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async void LoadCloudProfile() {
			var profile = await CloudSaveManager.LoadPlayerProfile();
			
			// A null result means no cloud profile came back; the current data is then saved
			// locally instead.
			if (profile != null)
				SetUpProfile(profile);
			else
				SaveDataLocally();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUpProfile(PlayerData data) {
			// When a different data object replaces an earlier one, playFabID carries over only if
			// the new data lacks one, while Platform is always copied.
			if (localProfile != null && localProfile != data) {
				data.playFabID ??= localProfile.playFabID;
				data.Platform = localProfile.Platform;
			}
			localProfile = data;
			Profile = new CloudPlayerProfileDataSync { _successor = data.Profile ?? Profile };
			// Unlocks, loadout and perks get a Photon wrapper outside a Cloud wrapper; the other
			// sections get only a Cloud wrapper.
			UnlockedItems = new PhotonPlayerUnlockSync { _successor = new CloudPlayerItemCollectionSync { _successor = (ICategorisedCollection)data.UnlockedItems ?? UnlockedItems } };
			// A present loadout is copied into a new PlayerLoadout rather than wrapped directly.
			PlayerLoadout = new PhotonPlayerLoadoutSync { _successor = new CloudPlayerLoadoutSync { _successor = data.PlayerLoadout != null ? new PlayerLoadout(data.PlayerLoadout) : PlayerLoadout } };
			Perks = new PhotonPerkSync { _successor = new CloudPlayerPerkSync { _successor = (IPlayerPerkData)data.Perks ?? Perks } };
			ShipLoadouts = new CloudShipLoadoutSync { _successor = data.ShipLoadouts ?? ShipLoadouts };
			Unseen = (ICategorisedCollection)data.Unseen ?? Unseen;
			Rewards = new CloudRewardsProfileSync { _successor = (IPlayerRewardsCollection)data.Rewards ?? Rewards };
			Achievements = new CloudPlayerAchievementsSync { _successor = (IPlayerAchievements)data.Achievements ?? Achievements };
			Metrics = data.Metrics ?? Metrics;
			Metaquests = new CloudPlayerMetaquestSync { _successor = data.Metaquests ?? Metaquests };
			PreservedSession = new CloudPlayerPreservedSessionSync { _successor = data.PreservedSession ?? PreservedSession };
			PlayerBlockList = new CloudBlockListSync { _successor = data.PlayerBlockList ?? PlayerBlockList };
			PlayerLoadout.CopyToCustomProperties(PlayerLoadout);
			((PhotonPerkSync)Perks).UpdatePerkBuffLevels();
			Level = data.level;
			Name = data.Profile?.Nickname;
			// Prestige is read from SkillRank here, before the reset to NA below, so these steps
			// must stay in this order.
			Prestige = (int)data.SkillRank;

			Data = data;
			Data.SkillRank = SkillRanking.NA;
			Data.inGameMatchInfo = default;
			
			ProfileHandler.Instance.SetProfilePointer(this);
			
			// Custom colour teams keep their team; otherwise the data's team is applied.
			if (!Data.IsCustomColorTeam)
				TeamManager.SetTeam(data.Team);
			
			Debug.Log($"{ColorUtility.ColoredText("CSP", ColorUtility.ProfileColor)}: Logged {Name} into the game.");
			
			UpdateIsAdmin();
			
			LateInitRun();
		}
	}
}
