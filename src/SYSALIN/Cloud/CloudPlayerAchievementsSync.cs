/*
 * Wraps the next achievements layer. Reads pass straight to it, while changes are applied there
 * first and then pushed through CloudProfileWriter, so the upload carries the updated state. Every
 * member except the two list properties dereferences the successor directly and needs one to be
 * linked.
 */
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
        /// <summary>
        /// Null-conditional, so this yields null rather than throwing when no successor is linked.
        /// </summary>
        public  List<GUIDUnion> CompletedAchievements { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.CompletedAchievements; } }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAchievementComplete(GUIDUnion achievement) {
            _successor.SetAchievementComplete(achievement);
            Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCompleted(GUIDUnion achievement) => _successor.IsCompleted(achievement);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Claim(GUIDUnion achievement) {
            bool claimed = _successor.Claim(achievement);
            // A failed claim skips saving, so nothing is written for a false result.
            if (claimed)
                Save();
            return claimed;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsClaimed(GUIDUnion achievement) => _successor.IsClaimed(achievement);

        public  List<GUIDUnion> ClaimedAchievements { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.ClaimedAchievements; } }

        /// <summary>
        /// Saves the next layer and uploads the achievements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save() {
            // The next layer saves before the upload, and the writer reads from that same layer.
            _successor.Save();
            CloudProfileWriter.WritePlayerAchievementsProgress(_successor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset() {
            // Reset clears the next layer without calling its Save, then uploads the cleared
            // state.
            _successor.Reset();
            CloudProfileWriter.WritePlayerAchievementsProgress(_successor);
        }
	}
}
