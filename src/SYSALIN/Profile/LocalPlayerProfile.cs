using SYSALIN.Client.PlayerData;
using SYSALIN.Game;
using System;
using UnityEngine;

namespace SYSALIN.Profile
{
	public class LocalPlayerProfile : PlayerProfile
	{
		public LocalPlayerProfile()
		{
			InitBase(new PlayerData());
			LoadProfile();
		}

		public LocalPlayerProfile(PlayerData data)
		{
			InitBase(data);
			LoadProfile();
		}

		public void LoadProfile()
		{

			SaveDataAsset save = SaveDataUtility.LoadAssetData("playerProfileData");
			SaveDataUtility.Save("playerProfileData", save);

			ProfileDataValidator.PreLoadVersionValidation(this);

			save.Populate(Profile);

			ProfileDataValidator.PostLoadVersionValidation(this);
			Profile.LastLoggedIn = System.DateTime.UtcNow;

			SaveDataAsset unlocks = SaveDataUtility.LoadAssetData<PlayerUnlocksCollection>();
			unlocks.Populate(UnlockedItems);

			SaveDataAsset perks = SaveDataUtility.LoadAssetData<PlayerPerkData>("playerPerksData");
			perks.Populate(Perks);

			SaveDataAsset loadout = SaveDataUtility.LoadAssetData<PlayerLoadout>();
			loadout.Populate(PlayerLoadout);

			SaveDataAsset shipLoadouts = SaveDataUtility.LoadAssetData<PlayerShipLoadoutData>();
			shipLoadouts.Populate(ShipLoadouts);

			SaveDataAsset playerUnseen = SaveDataUtility.LoadAssetData<PlayerUnseenCollection>();
			playerUnseen.Populate(Unseen);

			SaveDataAsset playerRewards = SaveDataUtility.LoadAssetData<PlayerRewardsCollection>();
			playerRewards.Populate(Rewards);

			SaveDataAsset playerAchievements = SaveDataUtility.LoadAssetData<PlayerAchievements>();
			playerAchievements.Populate(Achievements);

			SaveDataAsset playerMetrics = SaveDataUtility.LoadAssetData<PlayerTrackedMetrics_v2>();
			playerMetrics.Populate(Metrics);

			SaveDataAsset playerMetaquests = SaveDataUtility.LoadAssetData<PlayerMetaquestData>();
			playerMetaquests.Populate(Metaquests);
			
			SaveDataAsset playerPreservedSession = SaveDataUtility.LoadAssetData<PlayerPreservedSessionData>();
			playerPreservedSession.Populate(PreservedSession);

			SaveDataAsset playerBlockList = SaveDataUtility.LoadAssetData<PlayerBlockListData>();
			playerBlockList.Populate(PlayerBlockList);

			SaveDataAsset playerKeybinds = SaveDataUtility.LoadAssetData<KeyStorage>();
			playerKeybinds.Populate(KeyStorage.Instance);

			PreSetupValidateAll(this);

			SaveAll();
			Initialized();
		}

		public static void PreSetupValidateAll(LocalPlayerProfile profile)
		{
			ProfileDataValidator.PreSetupValidate(profile);
		}

		public override void OnQuit()
		{
			PlayerProfile.instance.Profile.LastLoggedOut = System.DateTime.UtcNow;
			SaveAll();
		}

		public void SaveAll()
		{
#if !ACES_INTERNAL
			try
			{
#endif
			PlayerProfileLocalSave.SavePlayerProfileData(Profile);
			PlayerProfileLocalSave.SavePlayerItemCollection("unlocks", UnlockedItems.Items);
			PlayerProfileLocalSave.SavePerks(Perks);
			PlayerProfileLocalSave.SavePlayerItemCollection("playerLoadout", PlayerLoadout.ReadLoadout());
			PlayerProfileLocalSave.SaveShipLoadouts(ShipLoadouts);
			PlayerProfileLocalSave.SavePlayerItemCollection("unseen", Unseen.Items);
			PlayerProfileLocalSave.SaveRewards(Rewards.GetAllItems());
			PlayerProfileLocalSave.SavePlayerAchievements(Achievements);
			PlayerProfileLocalSave.SavePlayerMetrics(Metrics);
			PlayerProfileLocalSave.SavePreservedSession(PreservedSession.PreservedSession);
			PlayerProfileLocalSave.SaveBlockList(PlayerBlockList.Items);
			PlayerProfileLocalSave.SaveCustomKeybinds(JsonUtility.ToJson(KeyStorage.Instance));

#if !ACES_INTERNAL
		}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				Debug.LogError("Error saving player profile. Please contact support if this ==>issue persists.");
				Profile.LastSaveError = true;
				Profile.LastSaveErrorMessage = e.Message+"/"+e.StackTrace;
				PlayerProfileLocalSave.SavePlayerProfileData(Profile);
			}
#endif
		}
	}
}
