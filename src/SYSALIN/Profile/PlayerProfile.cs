/*
 * Defines the shared shape of a player profile: a set of per-category data objects (profile data,
 * unlocks, perks, loadouts, rewards, achievements and more) plus static accessors that reach them
 * through one static instance. InitBase swaps every category for a fresh empty object and sets
 * IsInitalized. A subclass such as LocalPlayerProfile then fills the categories and calls
 * Initialized, which raises OnProfileInitialized and resolves initializedPromise. Static helpers
 * read identity values from the attached PlayerData. In debug builds, environment variables can
 * override the nickname and unique ID.
 */
using SYSALIN.Client.PlayerData;
using SYSALIN.Rewards;
using RSG;
using System;
using UnityEngine;

namespace SYSALIN.Profile
{
    public abstract class PlayerProfile : IPlayerProfile
    {
        // Base person who's profile this is. 
        // The underlying profile also holds a refrence to the playerdata
        // for easier access of commonly used dependencies. Changing the playerdata
        // after the fact should be avoided.
        public static event Action OnProfileInitialized;
        /// <summary>
        /// Set to true at the end of InitBase, which runs before any saved data is populated. From
        /// that point WaitForIntialised resolves at once, even though loading may still be in
        /// progress.
        /// </summary>
        public static bool IsInitalized;
        /// <summary>
        /// Nothing here creates this promise, so it stays null unless assigned from outside.
        /// Initialized resolves it through a null-conditional call, so a null promise is skipped.
        /// </summary>
        public RSG.Promise initializedPromise;
        /// <summary>
        /// Every static accessor below reads through this field, so calling one while it is null
        /// throws a NullReferenceException.
        /// </summary>
        public static PlayerProfile instance;
        public static PlayerProfile Instance => instance;
        public static IPlayerProfileData PlayerData => instance.Profile;
        public static ICategorisedCollection Unlocks => instance.UnlockedItems;
        public static IPlayerPerkData PerkData => instance.Perks;
        public static IPlayerLoadoutData Loadout => instance.PlayerLoadout;
        public static IShipLoadoutController ShipProfiles => instance.ShipLoadouts;
        public static ICategorisedCollection UnseenItems => instance.Unseen;
        public static IPlayerBlockListData BlockList => instance.PlayerBlockList;
        public static IPlayerRewardsCollection RewardItems => instance.Rewards;

        /// <summary>
        /// Each category is exposed both as a property and as a public field of the same name, and
        /// the two read and write the same value.
        /// </summary>
        public IPlayerProfileData Profile { get => profile; set => profile = value; }
        public IPlayerProfileData profile;
        public ICategorisedCollection UnlockedItems { get => unlockedItems; set => unlockedItems = value; }
        public ICategorisedCollection unlockedItems;
        public IPlayerPerkData Perks { get => perks; set => perks = value; }
        public IPlayerPerkData perks;
        public IPlayerLoadoutData PlayerLoadout
        {
            get => playerLoadout;
            set => playerLoadout = value;
        }
        public IPlayerLoadoutData playerLoadout;
        public IShipLoadoutController ShipLoadouts
        {
            get => shipLoadouts;
            set => shipLoadouts = value;
        }
        public IShipLoadoutController shipLoadouts;
        public ICategorisedCollection Unseen { get => unseen; set => unseen = value; }
        public ICategorisedCollection unseen;
        public IPlayerRewardsCollection Rewards { get => rewards; set => rewards = value; }
        public IPlayerRewardsCollection rewards;
        public IPlayerAchievements Achievements { get => achievements; set => achievements = value; }
        public IPlayerAchievements achievements;
        public IPlayerTrackedMetrics Metrics { get => metrics; set => metrics = value; }
        public IPlayerTrackedMetrics metrics;
        public IPlayerMetaquestData Metaquests { get => metaquests; set => metaquests = value; }
        public IPlayerMetaquestData metaquests;
        public IPlayerPreservedSessionData PreservedSession { get => preservedSession; set => preservedSession = value; }
        public IPlayerPreservedSessionData preservedSession;
        public IPlayerBlockListData PlayerBlockList { get => playerBlockList; set => playerBlockList = value; }
        public IPlayerBlockListData playerBlockList;
        /// <summary>
        /// Source of the identity values returned by the static getters below. It is stored by
        /// InitBase and not replaced anywhere in this class.
        /// </summary>
        public PlayerData localProfile;

        /// <summary>
        /// These counts are recomputed on every read. For example, if 7 points are available at the
        /// profile's level and 4 perk parts are owned, AvailablePerkPoints is 7 - 4 = 3. A level
        /// change therefore updates the total with no extra bookkeeping.
        /// </summary>
        public int UsedPerkPoints => Perks.GetTotalPerkPartsOwned();
        public int TotalOwnedPerkPoints => Perks.GetAvailablePerkPoints(Profile.Level);
        public int AvailablePerkPoints => TotalOwnedPerkPoints - UsedPerkPoints;
        public abstract void OnQuit();

        /// <summary>
        /// Re-runs ValidateProfileData, which rebuilds the player loadout and swaps in defaults for
        /// items the object database does not resolve.
        /// </summary>
        public void OnDLCInstalled()
        {
            ProfileDataValidator.ValidateProfileData(this);
        }

        /// <summary>
        /// The static event is raised before the instance promise resolves. Handlers added by
        /// WaitForIntialised therefore run before anything chained on initializedPromise.
        /// </summary>
        public void Initialized()
        {
            OnProfileInitialized?.Invoke();
            initializedPromise?.Resolve();
        }

        /// <summary>
        /// Must run before anything reads a category. Calling it again on the same object replaces
        /// every category with a new empty one and discards loaded data.
        /// </summary>
        public void InitBase(PlayerData localProfile)
        {
            this.localProfile = localProfile;
            Profile = new PlayerProfileData();
            UnlockedItems = new PlayerUnlocksCollection();
            PlayerLoadout = new PlayerLoadout(new PlayerLoadoutData());
            Perks = new PlayerPerkData();
            ShipLoadouts = new PlayerShipLoadoutData();
            Unseen = new PlayerUnseenCollection();
            Rewards = new PlayerRewardsCollection();
            Achievements = new PlayerAchievements();
            Metrics = new PlayerTrackedMetrics_v2();
            Metaquests = new PlayerMetaquestData();
            PreservedSession = new PlayerPreservedSessionData();
            PlayerBlockList = new PlayerBlockListData();
            IsInitalized = true;
        }

        /// <summary>
        /// In debug builds, a non-empty CG_NICKNAME environment variable takes priority over the
        /// saved nickname. Whichever value is chosen passes through ValidateNickname before being
        /// returned.
        /// </summary>
        public static string UserAccountNickName()
        {
            if (Debug.isDebugBuild)
            {
                string nick = Environment.GetEnvironmentVariable("CG_NICKNAME");

                if (!String.IsNullOrEmpty(nick))
                    return ProfileDataValidator.ValidateNickname(nick);
            }

            string localNickname = instance.Profile.Nickname;

            return ProfileDataValidator.ValidateNickname(localNickname);
        }

        /// <summary>
        /// Unlike UserAccountNickName, this skips both the environment override and
        /// ValidateNickname and only blanks symbol characters.
        /// </summary>
        public static string SanitizedUserAccountNickname()
        {
            string localNickname = instance.Profile.Nickname;

            return FStringSanitize(localNickname);
        }

        /// <summary>
        /// Order of preference: a non-empty CG_UNIQUE_ID in debug builds, then playFabID when it is
        /// non-empty, otherwise uniqueID.
        /// </summary>
        public static string GetPlayerUniqueID()
        {
            if (Debug.isDebugBuild)
            {
                string playerID = Environment.GetEnvironmentVariable("CG_UNIQUE_ID");

                if (!String.IsNullOrEmpty(playerID))
                    return playerID;
            }

            if (string.IsNullOrEmpty(Instance.localProfile.playFabID))
                return Instance.localProfile.uniqueID;

            return Instance.localProfile.playFabID;
        }

        public static string GetUnityCloudID()
        {
            return Instance.localProfile.UnityID;
        }

        public static string GetPlatformUserID()
        {
            return Instance.localProfile.platformUserID;
        }

        public static PlatformAbstractionLayer.Platform GetPlatform()
        {
            return Instance.localProfile.Platform;
        }

        public static string GetPlayFabID()
        {
            return Instance.localProfile.playFabID;
        }

        public static string GetPlatformSessionID()
        {
            return Instance.localProfile.PlatformSessionTicket;
        }

        /// <summary>
        /// Each character that char.IsSymbol accepts (such as '+', '$' or '^') becomes a space, and
        /// then both ends are trimmed. So "^Ace$" becomes "Ace", while "A+B" becomes "A B". A null
        /// nickname throws at ToCharArray.
        /// </summary>
        public static string FStringSanitize(string nickname)
        {
            char[] newArray = nickname.ToCharArray();

            for (int i = 0; i < newArray.Length; i++)
            {
                if (char.IsSymbol(newArray[i]))
                    newArray[i] = ' ';
            }

            string inputStr = new string(newArray);
            return inputStr.Trim();
        }

        /// <summary>
        /// Applies the same symbol-to-space replacement and trim as FStringSanitize.
        /// </summary>
        public static string FStringClean(string nickname)
        {
            char[] newArray = nickname.ToCharArray();

            for (int i = 0; i < newArray.Length; i++)
            {
                if (char.IsSymbol(newArray[i]))
                    newArray[i] = ' ';
            }

            string inputStr = new string(newArray);
            return inputStr.Trim();
        }

        public static Sprite UserAccountAvatar()
        {
            return null;
        }

        public static void PostSharedData()
        {
        }

        public static void DEBUGInitLocal()
        {
        }

        /// <summary>
        /// Resolves immediately when IsInitalized is already set. Otherwise it returns a new
        /// promise that is resolved the next time OnProfileInitialized fires.
        /// </summary>
        public static IPromise WaitForIntialised()
        {
            if (IsInitalized)
                return Promise.Resolved();

            Promise promise = new Promise();

            OnProfileInitialized += () =>
            {
                promise.Resolve();
            };

            return promise;
        }
    }
}
