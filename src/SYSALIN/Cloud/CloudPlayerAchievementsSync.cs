using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using Utilities;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;

namespace SYSALIN.Cloud {
	/// <summary>
	/// Provides functionality to sync player achievements with cloud data.
	/// </summary>
	public class CloudPlayerAchievementsSync : ChainOfResponsibility<SYSALIN.Profile.IPlayerAchievements>, SYSALIN.Profile.IPlayerAchievements {
        public  List<GUIDUnion> CompletedAchievements { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAchievementComplete(GUIDUnion achievement) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCompleted(GUIDUnion achievement) => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Claim(GUIDUnion achievement) => false;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsClaimed(GUIDUnion achievement) => false;

        public  List<GUIDUnion> ClaimedAchievements { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset() { }
	}
}
