using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SYSALIN.Client.PlayerData;
using SYSALIN.Client.UserData;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The player's own profile values as saved locally and in the cloud: experience and the rank
    /// it gives, accepted EULA/GDPR versions, tokens, quest progress and the hints already seen.
    /// Earned experience waits as pending until it is claimed.
    /// </summary>
    [Serializable]
    public class PlayerProfileData : IPlayerProfileData
    {
        [JsonProperty] public string Version { get; set; }
        [JsonProperty] public string Nickname { get; set; }
        [JsonProperty] public long Xp { get; private set; }
        [JsonProperty] public long PendingXp { get; private set; }
        [JsonProperty] public int FavorRank { get; private set; }
        [JsonProperty] public bool CompletedAwakening { get; set; }
        [JsonProperty] public int EULAVersionAccepted { get; set; }
        [JsonProperty] public int GDPRVersionAccepted { get; set; }
        [JsonProperty] public int Tokens { get; set; }
        [JsonProperty] public int ChallengeRunSeed { get; private set; }

        [JsonProperty] private List<QuestProgression> _questProgressions = new List<QuestProgression>();
        [JsonProperty] private List<GUIDUnion> _seenHints = new List<GUIDUnion>();

        /// <summary>
        /// The rank the claimed experience gives.
        /// </summary>
        [JsonIgnore] public int Rank => ExperienceFunctions.ExperienceToLevel(Xp);
        [JsonIgnore] public int Level => Rank;

        [JsonIgnore] public IReadOnlyList<QuestProgression> QuestProgressions => _questProgressions;
        [JsonIgnore] public List<GUIDUnion> SeenHints => _seenHints;

        public static PlayerProfileData FromJson(string json)
        {
            if (string.IsNullOrEmpty(json)) return new PlayerProfileData();
            return JsonConvert.DeserializeObject<PlayerProfileData>(json) ?? new PlayerProfileData();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public void AddQuestProgress(QuestProgression progress)
        {
            if (progress != null) _questProgressions.Add(progress);
        }

        /// <summary>
        /// Adds earned experience to the pending amount; false (and nothing added) when the amount
        /// is not positive.
        /// </summary>
        public bool AddXp(long amount)
        {
            if (amount <= 0) return false;
            PendingXp += amount;
            return true;
        }

        /// <summary>
        /// Moves the pending experience into the profile's experience.
        /// </summary>
        public void ClaimPendingXp()
        {
            Xp += PendingXp;
            PendingXp = 0;
        }

        public void SetNewChallengeRunSeed()
        {
            ChallengeRunSeed = new Random().Next();
        }

        /// <summary>
        /// Marks the hint as seen; false when it was seen already.
        /// </summary>
        public bool SetHintSeen(Hint hint)
        {
            if (hint == null || HasSeenHint(hint)) return false;
            _seenHints.Add(hint.assetGuid);
            return true;
        }

        public bool HasSeenHint(Hint hint)
        {
            return hint != null && _seenHints.Contains(hint.assetGuid);
        }
    }
}
