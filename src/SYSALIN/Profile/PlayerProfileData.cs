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
        [JsonProperty] public int PerkLimit { get; set; } = 5;
        [JsonProperty] public DateTime LastLoggedIn { get; set; }
        [JsonProperty] public DateTime LastLoggedOut { get; set; }
        [JsonProperty] public int GameStarts { get; set; }
        [JsonProperty] public bool LastSaveError { get; set; }
        [JsonProperty] public string LastSaveErrorMessage { get; set; } = string.Empty;
        [JsonProperty] public string TimelineTableId { get; set; } = string.Empty;

        [JsonProperty] public GUIDUnion CurrentHelmetGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentSuitGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentProjectionGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentJetpackGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentJetpackTrailGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentChestGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentColorSchemeGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentShoulderGuid { get; set; }
        [JsonProperty] public GUIDUnion CurrentDefaultFlashlightGuid { get; set; }

        [JsonProperty] private List<QuestProgression> _questProgressions = new List<QuestProgression>();
        [JsonProperty] private List<GUIDUnion> _seenHints = new List<GUIDUnion>();

        /// <summary>
        /// The rank the claimed experience gives.
        /// </summary>
        /// <summary>
        /// The version the saved loadouts were last migrated to; unset for a profile that never
        /// needed a migration.
        /// </summary>
        [JsonProperty] public string LoadoutVersion;

        /// <summary>
        /// LoadoutVersion as a version number; unset counts as the running game's version.
        /// </summary>
        [JsonIgnore] public System.Version LoadVersion => System.Version.TryParse(LoadoutVersion, out System.Version parsed) ? parsed : RunningVersion();

        public void SetLoadoutVersion(System.Version version)
        {
            LoadoutVersion = version?.ToString();
        }

        /// <summary>
        /// The running game's version; 0.0 when it cannot be read.
        /// </summary>
        public static System.Version RunningVersion()
        {
            return System.Version.TryParse(UnityEngine.Application.version, out System.Version running) ? running : new System.Version(0, 0);
        }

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

        /// <summary>
        /// Puts the item into the current slot of its kind; an id that resolves to no cosmetic
        /// changes nothing.
        /// </summary>
        public void ForceSetItem(string itemId)
        {
            GUIDUnion guid = GUIDUnion.Parse(itemId);
            UnityEngine.Object asset = GUIDUnion.GetAssetFromGUID(guid)?.Asset;

            switch (asset)
            {
                case HelmetCosmetic _:
                    CurrentHelmetGuid = guid;
                    break;
                case SuitCosmetic _:
                    CurrentSuitGuid = guid;
                    break;
                case SYSALIN.Client.PlayerData.ProjectionCosmetic _:
                    CurrentProjectionGuid = guid;
                    break;
                case JetpackItem _:
                    CurrentJetpackGuid = guid;
                    break;
                case PlayerJetpackTrail _:
                    CurrentJetpackTrailGuid = guid;
                    break;
                case ChestCosmetic _:
                    CurrentChestGuid = guid;
                    break;
                case ColorSchemeCosmetic _:
                    CurrentColorSchemeGuid = guid;
                    break;
                case ShoulderCosmetic _:
                    CurrentShoulderGuid = guid;
                    break;
                case PlayerFlashlight _:
                    CurrentDefaultFlashlightGuid = guid;
                    break;
            }
        }

        public bool HasSeenHint(Hint hint)
        {
            return hint != null && _seenHints.Contains(hint.assetGuid);
        }
    }
}
