using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Profile;
using UnityEngine;

namespace SYSALIN.Cloud
{
	/// <summary>
	/// Layer in the IPlayerProfileData chain; every member here is empty or returns a default, so
	/// nothing is passed on to the successor.
	/// </summary>
	public class CloudPlayerProfileDataSync : ChainOfResponsibility<IPlayerProfileData>, IPlayerProfileData
	{
		public string Version { get; set; }
		public bool CompletedAwakening { get; set; }
		public int EULAVersionAccepted { get; set; }
		public int GDPRVersionAccepted { get; set; }
		public int Tokens { get; set; }
		public IReadOnlyList<QuestProgression> QuestProgressions { get; }
		public List<GUIDUnion> SeenHints { get; }
		public long Xp { get; }
		public int Rank { get; }
		public int FavorRank { get; }
		public int ChallengeRunSeed { get; }

		public void UploadProfile()
		{
			
		}
		
		public void AddQuestProgress(QuestProgression progress)
		{
			
		}
		
		/// <summary>
		/// Always reports false, so callers never see a rank-up from this layer.
		/// </summary>
		public bool AddXp(long amount)
		{
			return false;
		}

		public void SetNewChallengeRunSeed()
		{
		}

		public void ClaimPendingXp()
		{
			
		}

		/// <summary>
		/// Always false, and HasSeenHint below is always false too, so hints are never marked seen
		/// here.
		/// </summary>
		public bool SetHintSeen(Hint hint)
		{
			return false;
		}

		public bool HasSeenHint(Hint hint)
		{
			return false;
		}
	}
}
