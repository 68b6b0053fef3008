/*
 * The entry point to a player's profile, with one property for each part: profile data, unlocked
 * and unseen items, perks, player and ship loadouts, rewards, achievements, metrics, metaquests, a
 * preserved session and the block list.
 */
using SYSALIN.Client.UserData;
using SYSALIN.Objects;
using UnityEngine;
using ResourceAssets;
using SYSALIN.Ship;

namespace SYSALIN.Profile
{
	public interface IPlayerProfile
	{
		IPlayerProfileData Profile { get; }
		ICategorisedCollection UnlockedItems { get; }
		IPlayerPerkData Perks { get; }
		IPlayerLoadoutData PlayerLoadout { get; }
		IShipLoadoutController ShipLoadouts { get; }
		ICategorisedCollection Unseen { get; }
		IPlayerRewardsCollection Rewards { get; }
		IPlayerAchievements Achievements { get; }
		IPlayerTrackedMetrics Metrics { get; }
		IPlayerMetaquestData Metaquests { get; }
		IPlayerPreservedSessionData PreservedSession { get; }
		IPlayerBlockListData PlayerBlockList { get; }
		
	}
}
