/*
 * A profile-data layer that never consults _successor: settable values live in this object's own
 * auto-properties, every method does nothing, and AddXp, SetHintSeen and HasSeenHint always return
 * false.
 */
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using Photon.Pun;

namespace SYSALIN.Profile
{
    public class PhotonPlayerDataSync : ChainOfResponsibility<IPlayerProfileData>, IPlayerProfileData
    {
        public string Version { get; set; }
        /// <summary>
        /// Xp, Rank, FavorRank, QuestProgressions, SeenHints and ChallengeRunSeed have no setter
        /// and are never assigned, so they read as zero or null.
        /// </summary>
        public long Xp { get; }
        public int Rank { get; }
        public int FavorRank { get; }
        public bool CompletedAwakening { get; set; }
        public int EULAVersionAccepted { get; set; }
        public int GDPRVersionAccepted { get; set; }
        public int Tokens { get; set; }
        public IReadOnlyList<QuestProgression> QuestProgressions { get; }
        public List<GUIDUnion> SeenHints { get; }
        public int ChallengeRunSeed { get; }

        public void AddQuestProgress(QuestProgression progress)
        {
        }

        public bool AddXp(long amount)
        {
            return false;
        }

        public void ClaimPendingXp()
        {
        }

        public bool SetHintSeen(Hint hint)
        {
            return false;
        }

        public bool HasSeenHint(Hint hint)
        {
            return false;
        }

        public void SetNewChallengeRunSeed()
        {
        }

        /// <summary>
        /// Takes the previous ranks but reads none of them, and the two reward methods below
        /// likewise give nothing.
        /// </summary>
        public void OnXpChange(long newXp, int lastRank, int lastFavorRank)
        {
        }

        public void GiveAscensionRankCosmeticRewards(int lastRank, int newRank)
        {
        }

        public void GiveFavorLevelRewards(int lastRank, int newRank)
        {
        }
    }
}
