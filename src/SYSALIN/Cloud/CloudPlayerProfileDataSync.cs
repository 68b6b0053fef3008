/*
 * Wraps the next profile layer so that reads pass straight through and most changes also reach the
 * cloud: each such setter or method first updates _successor and then calls UploadProfile, which
 * writes _successor's whole profile through CloudProfileWriter. Because the update comes first,
 * the upload carries the new value. The login, logout, game-start and save-error values are
 * forwarded without an upload. _successor is used without null checks, so it must be set before
 * any member is touched.
 */
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Profile;
using UnityEngine;

namespace SYSALIN.Cloud
{
	/// <summary>
	/// Layer in the IPlayerProfileData chain: reads come from the next layer, and each change is
	/// passed on to it and then the profile data is uploaded to the cloud.
	/// </summary>
	public class CloudPlayerProfileDataSync : ChainOfResponsibility<IPlayerProfileData>, IPlayerProfileData
	{
		/// <summary>
		/// Each of these setters uploads on every set, even when the value is unchanged.
		/// </summary>
		public string Version { get => _successor.Version; set { _successor.Version = value; UploadProfile(); } }
		public bool CompletedAwakening { get => _successor.CompletedAwakening; set { _successor.CompletedAwakening = value; UploadProfile(); } }
		public int EULAVersionAccepted { get => _successor.EULAVersionAccepted; set { _successor.EULAVersionAccepted = value; UploadProfile(); } }
		public int GDPRVersionAccepted { get => _successor.GDPRVersionAccepted; set { _successor.GDPRVersionAccepted = value; UploadProfile(); } }
		public int Tokens { get => _successor.Tokens; set { _successor.Tokens = value; UploadProfile(); } }
		public IReadOnlyList<QuestProgression> QuestProgressions => _successor.QuestProgressions;
		public List<GUIDUnion> SeenHints => _successor.SeenHints;
		public long Xp => _successor.Xp;
		public int Rank => _successor.Rank;
		public int FavorRank => _successor.FavorRank;
		public int ChallengeRunSeed => _successor.ChallengeRunSeed;
		public int Level => _successor.Level;
		public string Nickname => _successor.Nickname;
		public int PerkLimit => _successor.PerkLimit;
		public string TimelineTableId => _successor.TimelineTableId;
		/// <summary>
		/// These values reach the cloud only when a later change triggers an upload.
		/// </summary>
		public System.DateTime LastLoggedIn { get => _successor.LastLoggedIn; set => _successor.LastLoggedIn = value; }
		public System.DateTime LastLoggedOut { get => _successor.LastLoggedOut; set => _successor.LastLoggedOut = value; }
		public int GameStarts { get => _successor.GameStarts; set => _successor.GameStarts = value; }
		public bool LastSaveError { get => _successor.LastSaveError; set => _successor.LastSaveError = value; }
		public string LastSaveErrorMessage { get => _successor.LastSaveErrorMessage; set => _successor.LastSaveErrorMessage = value; }

		public void UploadProfile()
		{
			CloudProfileWriter.WritePlayerProfileData(_successor);
		}
		
		public void AddQuestProgress(QuestProgression progress)
		{
			_successor.AddQuestProgress(progress);
			UploadProfile();
		}
		
		/// <summary>
		/// Reports what the next layer reports (whether the rank went up).
		/// </summary>
		public bool AddXp(long amount)
		{
			// Uploads whether or not the rank went up, even for an amount of zero.
			bool rankedUp = _successor.AddXp(amount);
			UploadProfile();
			return rankedUp;
		}

		public void SetNewChallengeRunSeed()
		{
			_successor.SetNewChallengeRunSeed();
			UploadProfile();
		}

		public void ClaimPendingXp()
		{
			_successor.ClaimPendingXp();
			UploadProfile();
		}

		public bool SetHintSeen(Hint hint)
		{
			// Uploads only when the next layer reports a change, so marking an already seen hint
			// again sends nothing.
			bool changed = _successor.SetHintSeen(hint);
			if (changed)
			{
				UploadProfile();
			}
			return changed;
		}

		public bool HasSeenHint(Hint hint)
		{
			return _successor.HasSeenHint(hint);
		}

		public void SaveProfile()
		{
			// The upload runs after the next layer's save whatever its outcome, unless that save
			// throws.
			_successor.SaveProfile();
			UploadProfile();
		}
	}
}
