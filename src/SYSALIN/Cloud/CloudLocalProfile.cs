using SYSALIN.Profile;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Cloud {
	public partial class CloudLocalProfile : PlayerProfile {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudLocalProfile() { }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CloudLocalProfile(PlayerData data) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnQuit() {
			LoadoutFunctions.SaveCurrentLoadout();
			CloudSaveManager.SavePlayerProfile(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProfile() {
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
			
			if (profile != null)
				SetUpProfile(profile);
			else
				SaveDataLocally();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUpProfile(PlayerData data) {
			Level = data.level;
			// Prestige is read from SkillRank before SkillRank is reset to NA below.
			Prestige = (int)data.SkillRank;

			Data = data;
			Data.SkillRank = SkillRanking.NA;
			Data.inGameMatchInfo = default;
			
			ProfileHandler.Instance.SetProfilePointer(this);
			
			// Custom color teams keep their current team; only the others take the saved team.
			if (!Data.IsCustomColorTeam)
				TeamManager.SetTeam(data.Team);
			
			Debug.Log($"{ColorUtility.ColoredText("CSP", ColorUtility.ProfileColor)}: Logged {Name} into the game.");
			
			UpdateIsAdmin();
			
			LateInitRun();
		}
	}
}
