/*
 * Records completed and claimed achievement ids and grants achievement rewards; a first completion
 * is also reported to Steam user stats. Claim looks up the achievement's definition and then
 * increments a PlayFab statistic by its tokens, unlocks a non-card reward through
 * AddRewardToUnlocked, or unlocks an inventory card at once. The first two record the claim in
 * completion callbacks, so it may appear only after Claim has returned. Both lists stay null until
 * Reset or something else assigns them.
 */
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;


namespace SYSALIN.Profile
{
    public partial class PlayerAchievements : IPlayerAchievements
    {
        public List<GUIDUnion> completedAchievements;
        public List<GUIDUnion> claimedAchievements;

        public List<GUIDUnion> CompletedAchievements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return completedAchievements; }
        }
        public List<GUIDUnion> ClaimedAchievements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return claimedAchievements; }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAchievementComplete(GUIDUnion achievementId)
        {
            // Steam is told only on the first completion of an id; later calls change nothing.
            if (!completedAchievements.Contains(achievementId))
            {
                completedAchievements.Add(achievementId);
                var achievementDef = ResourceAssetCollection.GetCollection<AchievementDef>(GDefCategory.ACHIEVEMENTS).GetItem(achievementId);
                Steamworks.SteamUserStats.SetAchievement(achievementDef.SteamAPIName);
                Steamworks.SteamUserStats.StoreStats();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsCompleted(GUIDUnion achievement)
        {
            return completedAchievements.Contains(achievement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Claim(GUIDUnion achievement)
        {
            // Returns false when the achievement isn't completed or is already claimed; otherwise
            // true once the grant has started.
            if (completedAchievements.Contains(achievement) && !claimedAchievements.Contains(achievement))
            {
                var achievementDef = ResourceAssetCollection.GetCollection<AchievementDef>(GDefCategory.ACHIEVEMENTS).GetItem(achievement);
                // A definition with no tokens skips the PlayFab step.
                if (achievementDef.Tokens > 0)
                {
                    var success = PlayFabAPIController.Instance.PlayerStatAdd(achievementDef.Tokens, PlayFabAPIController.StatisticAction.Increment);
                    // The claim is recorded in this continuation, and only if the PlayFab
                    // increment reports success; the achievement itself is then added to the
                    // unlocked items under the achievements collection.
                    success.GetAwaiter().OnCompleted(() =>
                    {
                        if (success.Result)
                        {
                            claimedAchievements.Add(achievement);
                            PlayerData.Instance.ActiveProfile.UnlockedItems.AddItem(ResourceAssetCollection.GetCollection<AchievementDef>(GDefCategory.ACHIEVEMENTS), achievement);
                            GameDatabase.Instance.unseenTrackerData.Update();
                            Save();
                            return;
                        }
                        return;
                    });
                }

                if (achievementDef.RewardType != null && achievementDef.RewardType != typeof(InventoryCard))
                {
                    // Set by the reward continuation; the start-state continuation below saves
                    // again only if the reward one has already finished.
                    var SaveCompeted = false;

                    AddRewardToUnlocked(achievementDef.Reward, PlayerData.Instance.ActiveProfile.UnlockedItems).GetAwaiter().OnCompleted(() =>
                    {
                        claimedAchievements.Add(achievement);
                        // The achievement is dropped from Unseen only if it is held there as
                        // persistent, since GetItems(true) reads only the persistent part.
                        if (PlayerData.Instance.ActiveProfile.Unseen.GetItems(true).Any(x => x == achievement))
                        {
                            PlayerData.Instance.ActiveProfile.Unseen.RemoveItem(achievement);
                        }
                        SaveCompeted = true;
                        Save();
                        GameDatabase.Instance.unseenTrackerData.Update();
                    });

                    if (achievementDef.ForceStartsUnlocked == false)
                    {
                        var unlockedStarts = AddUnlockState(0, PlayerData.Instance.ActiveProfile.UnlockedItems);

                        AddRewardToUnlocked(unlockedStarts, PlayerData.Instance.ActiveProfile.Unseen).GetAwaiter().OnCompleted(() =>
                        {
                            if (SaveCompeted)
                            {
                                Save();
                                GameDatabase.Instance.unseenTrackerData.Update();
                            }
                        });
                    }

                    // Also saves right away, before either continuation has necessarily run.
                    Save();
                    GameDatabase.Instance.unseenTrackerData.Update();

                }
                else if (achievementDef.RewardType == typeof(InventoryCard))
                {
                    var card = achievementDef.Reward as InventoryCard;
                    claimedAchievements.Add(achievement);
                    PlayerData.Instance.ActiveProfile.UnlockedItems.AddItem(ResourceAssetCollection.GetCollection<AchievementDef>(GDefCategory.ACHIEVEMENTS), card.AssetGUID);
                    // With the popup flag set, the card is also added to Unseen.
                    if(GDef.InventoryAchievementDisplayPopup == true)
                    {
                        PlayerData.Instance.ActiveProfile.Unseen.AddItem(ResourceAssetCollection.GetCollection<AchievementDef>(GDefCategory.ACHIEVEMENTS), card.AssetGUID);
                        GameDatabase.Instance.unseenTrackerData.Update();
                    }
                    
                    Save();
                    return true;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsClaimed(GUIDUnion achievement)
        {
            return claimedAchievements.Contains(achievement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Serializes Save calls that enter through this instance.
            lock (this)
            {
                PlayerData.Instance.Save();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Replaces both lists with new empty ones.
            completedAchievements = new();
            claimedAchievements = new();
        }
    }
}
