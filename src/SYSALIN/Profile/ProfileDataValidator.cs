/*
 * Checks a loaded profile against the game's content databases and repairs it. LoadProfile calls
 * PreLoadVersionValidation before saved data is populated, to migrate old ship-loadout saves.
 * PostSetupValidate trims the perk loadout to the perk limit, checks loadout items and pending
 * rewards, and starts an asynchronous achievement pass without awaiting it. ValidateProfileData
 * rebuilds the player loadout from the object database, falling back to the saved default loadout,
 * and then grants achievements tied to locked default items. Many steps read
 * CGNetworkManager.instance or ObjectManager.instance, so those must exist when these methods are
 * called.
 */
using SYSALIN.Client.PlayerData;
using SYSALIN.Game;
using SYSALIN.Object;
using SYSALIN.Rewards;
using SYSALIN.Ship;
using ResourceAssets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace SYSALIN.Profile
{
	public partial class ProfileDataValidator
	{
		public static void PreSetupValidate(IPlayerProfile data)
		{
			ValidateUnseen(data);
		}

		public static void PostSetupValidate(IPlayerProfile data)
		{
			ValidatePlayerLoadout(data);
			ValidatePerkLoadout(data);
			ValidateRewards(data);

			AchievementManager.ValidateSavedTrackerData();

			// Discarding the Task lets the achievement checks finish after this method returns.
			// Any exception they throw is not observed here.
			_ = ValidateAchievements(data); //Calling async method, don't await
		}

		/// <summary>
		/// Walks the saved perks in order, skips any that are not unlocked, and keeps a running
		/// cost. A perk is kept while the total stays within PerkLimit. Once the total goes over,
		/// the perk is replaced by a random one from the profile's timeline table, or by the
		/// salvage perk when that returns nothing. The total then swaps the old cost for the
		/// fallback's. Example: limit 5, costs 2, 2, 3, fallback cost 1. The totals are 2, 4, then
		/// 7, so the third perk is replaced and the total becomes 7 + 1 - 3 = 5.
		/// </summary>
		public static void ValidatePerkLoadout(IPlayerProfile data)
		{
			List<GlobalUpgradeDef> sourceLoadout = data.Perks.PerkLoadout;
			List<GlobalUpgradeDef> respecedLoadout = new();
			int usedParts = 0;

			foreach (GlobalUpgradeDef upgrade in sourceLoadout)
			{
				if (!data.UnlockedItems.IsUnlocked(upgrade.Guid))
					continue;

				usedParts += upgrade.Cost;

				if (usedParts <= data.Profile.PerkLimit)
				{
					respecedLoadout.Add(upgrade);
					continue;
				}

				ItemDef fallback = GetRandomPerkFromTable(data.Profile.TimelineTableId);

				if (fallback == null)
				{
					fallback = Resources.Load<GlobalUpgradeDef>("Content/Upgrades/Perks/GlobalUpgrades/Perk_Salvage");
				}

				// The fallback must be a GlobalUpgradeDef, or this cast throws.
				respecedLoadout.Add((GlobalUpgradeDef)fallback);

				usedParts += fallback.Cost - upgrade.Cost;
			}

			data.Perks.SetPerkLoadout(respecedLoadout);
		}

		/// <summary>
		/// Zeroes the last component of the app version and returns early when the profile's
		/// LoadVersion is already at or above the result. For example, "0.5.3" gives 0.5.0.
		/// Profiles below 0.4.0 also get their ship loadouts rebuilt. In every case that does not
		/// return early, the load version is set to the app version without its last component
		/// ("0.5") and saved.
		/// </summary>
		public static void PreLoadVersionValidation(IPlayerProfile data)
		{
			string stringVersion = UnityEngine.Application.version;

			string[] split = stringVersion.Split('.');
			split[split.Length - 1] = "0";

			Version version = new Version(string.Join(".", split));

			if (data.Profile.LoadVersion >= version)
				return;

			if (data.Profile.LoadVersion < new Version("0.4.0"))
			{
				// Each old loadout is rebuilt from a fresh default controller for its ship index,
				// and its saved hardpoints then overwrite matching default GUIDs. Loadouts whose
				// shipIndex is past the end of the ship list are dropped.
				List<LoadoutSaveV01> loadouts = data.ShipLoadouts.ReadLoadoutsAs<LoadoutSaveV01>();
				List<GameObject> ships = CGNetworkManager.instance.networkData.shipDb;
				List<LoadoutItemController> defaults = new();

				SaveDataAsset loadoutData = SaveDataUtility.LoadAssetData("playerLoadout");
				PlayerLoadoutData playerLoadoutData = new();

				loadoutData.Populate(playerLoadoutData);

				foreach (GameObject ship in ships)
				{
					LoadoutItemController controller = SetupDefaultShipLoadoutGuidV01(ship, playerLoadoutData);
					defaults.Add(controller);
				}

				List<LoadoutSaveV01> newLoadouts = new();

				foreach (LoadoutSaveV01 loadout in loadouts)
				{
					int index = loadout.shipIndex;

					if (index >= ships.Count)
						continue;

					// Each loadout gets its own default controller for that ship index.
					LoadoutItemController controller = SetupDefaultShipLoadoutGuidV01(ships[index], playerLoadoutData);

					foreach (LoadoutItemSaveData hardpoint in loadout.hardpointGuids)
					{
						AssignGuidToController(ref controller, hardpoint);
					}

					loadout.SetLoadout(controller);
					newLoadouts.Add(loadout);
				}

				// Cuts the original version string at its last dot, so "0.5.3" becomes "0.5" for
				// the ship-loadout version.
				stringVersion = stringVersion.Substring(0, stringVersion.LastIndexOf('.'));
				data.ShipLoadouts.SetVersion(new Version(stringVersion));
				data.ShipLoadouts.SetLoadouts(newLoadouts);

				PlayerProfileLocalSave.SaveShipLoadouts(data.ShipLoadouts);
			}

			string newVersion = string.Join('.', split[..^1]);
			data.Profile.SetLoadoutVersion(new Version(newVersion));

			PlayerProfileLocalSave.SavePlayerProfileData(data.Profile);
		}

		/// <summary>
		/// Builds a controller holding a ship's default prefabs, chosen at the current ship-rarity
		/// index: hardpoints first, then cosmetics from the player loadout. A GUID is recorded for
		/// each slot. Items are read by position, so the list order must line up with
		/// HardpointLength followed by CosmeticItemLength.
		/// </summary>
		public static LoadoutItemController SetupDefaultShipLoadoutGuidV01(GameObject ship, PlayerLoadoutData data)
		{
			ShipController controller = ship.GetComponent<ShipController>();
			int index = (int) PlayerData.ShipRarity;

			List<GameObject> defaultLoadout = new()
			{
				//Hardpoints
				controller.startWeaponPrefabs[index],
				data.shoulder.spawnPrefab[index],
				data.flashLight.prefab,
				controller.startWeaponPrefabs[index],
				controller.startWeaponPrefabs[index],
				controller.startWeaponPrefabs[index],
				controller.startWeaponPrefabs[index],

				//Cosmetics
				data.helmet.spawnPrefab[index],
				data.suit.spawnPrefab[index],
				data.projection.spawnPrefab[index],
				data.jetPack.spawnPrefab,
				data.jetpackTrail.trailPrefab,
				data.chest.spawnPrefab[index],
				data.colorScheme.spawnPrefab[index]
			};

			LoadoutItemController items = new();
			items.Awake();

			for (int i = 0; i < LoadoutItemController.HardpointLength; i++)
			{
				GameObject item = defaultLoadout[i];

				items.AddOrReplaceLoadout(item);

				SetLoadoutGuid(ref items, i);
			}

			for (int i = LoadoutItemController.HardpointLength, n = LoadoutItemController.CosmeticItemLength + LoadoutItemController.HardpointLength; i < n; i++)
			{
				GameObject item = defaultLoadout[i];
				items.AddOrReplaceLoadout(item);

				SetLoadoutGuid(ref items, i);
			}

			return items;
		}

		/// <summary>
		/// A prefab whose AttachItem function is one of the listed spot names gets its GUID from
		/// HardpointFunctionTypeGuidDefOld. Any other prefab gets the GUID of the weapon definition
		/// with the same prefab, and a failed Find throws there.
		/// </summary>
		public static void SetLoadoutGuid(ref LoadoutItemController items, int index)
		{
			List<string> hardpointFunctions = new() //Previously part of loadout version 0.1 and below
			{
				"Spot.Missile.Top",
				"Spot.Missile.Top.Alt",
				"Spot.Missile.LeftMedium.Outer",
				"Spot.Missile.RightMedium.Outer",
				"Spot.Missile.LeftMedium.Inner",
				"Spot.Missile.RightMedium.Inner",
				"Spot.Special.Top"
			};

			AttachItem attachItem = items.items[index].GetComponent<AttachItem>();

			GUIDUnion guid = new();

			if (hardpointFunctions.Contains(attachItem.function))
				guid.Set(HardpointFunctionTypeGuidDefOld.GuidForString(attachItem.function).Id);

			else
			{
				List<WeaponDef> weaponDefs = ObjectManager.instance.weaponDb;
				GameObject prefab = items.items[index];
				guid.Set(weaponDefs.Find((def) => def.prefab == prefab).Guid.Id);
			}

			items.guids[index] = guid;
		}

		/// <summary>
		/// Replaces only the first slot whose GUID equals backupGuid. If no slot matches, nothing
		/// changes.
		/// </summary>
		public static void AssignGuidToController(ref LoadoutItemController items, LoadoutItemSaveData data)
		{
			for (int i = 0; i < items.guids.Length; i++)
			{
				GUIDUnion itemGuid = items.guids[i];

				if (itemGuid != data.backupGuid)
					continue;

				items.guids[i] = data.currentGuid;
				break;
			}
		}

		public static void PostLoadVersionValidation(IPlayerProfile data)
		{
		}

		/// <summary>
		/// Iterates a copied list, so RemoveItem can change the dictionary during the loop. UNLOCK
		/// rewards that are already unlocked are removed; others are unlocked but left in the
		/// rewards. ACHIEVEMENT rewards are passed to CollectionsManager, UNSEEN rewards mark the
		/// item unseen, and other types are untouched.
		/// </summary>
		public static void ValidateRewards(IPlayerProfile data)
		{
			List<RewardModel> rewards = data.Rewards.GetAllItems().ToList();

			foreach(RewardModel model in rewards)
			{
				if(model.RewardType == RewardTypes.UNLOCK)
				{
					if (data.UnlockedItems.IsUnlocked(model.Guid))
					{
						data.Rewards.RemoveItem(model);
						continue;
					}

					data.UnlockedItems.TryUnlock(model.Guid);
					continue;
				}

				if(model.RewardType == RewardTypes.ACHIEVEMENT)
				{
					CollectionsManager.UnlockAchievement(model.Guid);
					continue;
				}

				if(model.RewardType == RewardTypes.UNSEEN)
				{
					data.Unseen.TryUnlock(model.Guid);
				}
			}
		}

		/// <summary>
		/// For each locked GUID, looks up the default loadout's GUID at the same index and writes
		/// it into itemList, the list returned by loadout.Get(). The defaults' Get() is called
		/// again for every locked slot.
		/// </summary>
		public static void ValidatePlayerLoadout(IPlayerProfile data)
		{
			PlayerLoadoutData loadout = data.PlayerLoadout.LoadoutData;
			PlayerLoadoutData defaultsLoadout = CGNetworkManager.instance.networkData.defaultPlayerLoadout.Get();

			List<GUIDUnion> itemList = loadout.Get();

			for (int i = 0; i < itemList.Count; i++)
			{
				GUIDUnion item = itemList[i];

				if (!data.UnlockedItems.IsUnlocked(item))
				{
					itemList[i] = defaultsLoadout.Get()[i];
				}
			}
		}

		public static void ValidateUnlocks(IPlayerProfile data)
		{
		}

		public static void ValidateUnseen(IPlayerProfile data)
		{
		}

		/// <summary>
		/// For each perk in the network data, removes it from the active global and ship upgrade
		/// lists when it is active there but not unlocked.
		/// </summary>
		public static void ValidatePerks(IPlayerProfile data)
		{
			CGNetworkManager.instance.networkData.perks.ForEach(perk =>
			{
				if (data.Perks.ActiveGlobalUpgrades.Contains(perk))
				{
					if (!data.UnlockedItems.IsUnlocked(perk.Guid))
					{
						data.Perks.ActiveGlobalUpgrades.Remove(perk);
					}
				}

				if (data.Perks.ActiveShipUpgrades.Contains(perk))
				{
					if (!data.UnlockedItems.IsUnlocked(perk.Guid))
					{
						data.Perks.ActiveShipUpgrades.Remove(perk);
					}
				}
			});
		}

		/// <summary>
		/// For each unclaimed achievement, awaits its own validation and reconciles the profile. An
		/// unlocked achievement that no longer validates is locked and revoked. A locked one that
		/// validates is unlocked and gets one reward entry. Every unclaimed achievement then
		/// reaches ValidateAchievementUnlocks with the fresh result. In the newly unlocked case,
		/// the pending reward makes that call return early rather than add a second entry.
		/// </summary>
		public static async Task ValidateAchievements(IPlayerProfile data)
		{
			for (int i = 0, n = CGNetworkManager.instance.networkData.achievements.Count; i < n; i++)
			{
				AchievementDef achievement = CGNetworkManager.instance.networkData.achievements[i];

				if (data.Achievements.IsClaimed(achievement.Guid))
					continue;

				bool shouldBeUnlocked = await achievement.ValidateAchievement();

				if (data.Achievements.IsUnlocked(achievement.Guid))
				{
					if (shouldBeUnlocked)
					{
						ValidateAchievementUnlocks(achievement, data, true);
						continue;
					}
					else
					{
						data.UnlockedItems.Lock(achievement.Guid);
						data.Achievements.Revoke(achievement.Guid);
					}
				}
				else
				{
					if (shouldBeUnlocked)
					{
						data.UnlockedItems.TryUnlock(achievement.Guid);
						data.Achievements.Unlock(achievement.Guid);
						data.Rewards.AddItem(new RewardModel(achievement.Guid, 1));
					}
				}

				ValidateAchievementUnlocks(achievement, data, shouldBeUnlocked);
			}
		}

		/// <summary>
		/// Validates that a player owns all required rewards for an achievement
		/// </summary>
		public static bool OwnsAllRewards(IPlayerProfile data, List<UnlockItemDef> rewards)
		{
			// An empty reward list counts as owning all rewards.
			foreach (UnlockItemDef reward in rewards)
			{
				if (!data.UnlockedItems.IsUnlocked(reward.Guid))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Adds one reward entry only when none is pending, the achievement should be unlocked, all
		/// of its reward items are unlocked, and it is not yet claimed.
		/// </summary>
		public static void ValidateAchievementUnlocks(AchievementDef achievement, IPlayerProfile data, bool shouldBeUnlocked)
		{
			if (data.Rewards.GetAmountOf(achievement.Guid) > 0)
				return;

			if (shouldBeUnlocked)
			{
				if (OwnsAllRewards(data, achievement.Rewards) && !data.Achievements.IsClaimed(achievement.Guid))
				{
					data.Rewards.AddItem(new RewardModel(achievement.Guid, 1));
				}
			}
		}

		/// <summary>
		/// Resolves each of the nine loadout slots through ValidateLoadoutGuid, using the saved
		/// "playerLoadout" asset as the defaults. It then replaces the loadout data with the result
		/// and runs ValidateUnlockedItems. Jetpack and trail are wrapped with GUIDUnion.Of, while
		/// the other slots are passed directly. Each cast throws if the database returns a
		/// different definition type.
		/// </summary>
		public static void ValidateProfileData(IPlayerProfile data)
		{
			SaveDataAsset loadoutData = SaveDataUtility.LoadAssetData("playerLoadout");
			PlayerLoadoutData defaultLoadoutData = new();
			loadoutData.Populate(defaultLoadoutData);

			PlayerLoadoutData current = data.PlayerLoadout.LoadoutData;

			HelmetCosmetic helmet;
			SuitCosmetic suit;
			SYSALIN.Client.PlayerData.ProjectionCosmetic projection;
			JetpackItem jetPack;
			PlayerJetpackTrail jetpackTrail;
			ChestCosmetic chest;
			ColorSchemeCosmetic colorScheme;
			ShoulderCosmetic shoulder;
			PlayerFlashlight flashLight;

			helmet = (HelmetCosmetic) ValidateLoadoutGuid(current.helmet, defaultLoadoutData.helmet);
			suit = (SuitCosmetic) ValidateLoadoutGuid(current.suit, defaultLoadoutData.suit);
			projection = (SYSALIN.Client.PlayerData.ProjectionCosmetic) ValidateLoadoutGuid(current.projection, defaultLoadoutData.projection);
			jetPack = (JetpackItem) ValidateLoadoutGuid(GUIDUnion.Of(current.jetPack), GUIDUnion.Of(defaultLoadoutData.jetPack));
			jetpackTrail = (PlayerJetpackTrail) ValidateLoadoutGuid(GUIDUnion.Of(current.jetpackTrail), GUIDUnion.Of(defaultLoadoutData.jetpackTrail));
			chest = (ChestCosmetic) ValidateLoadoutGuid(current.chest, defaultLoadoutData.chest);
			colorScheme = (ColorSchemeCosmetic) ValidateLoadoutGuid(current.colorScheme, defaultLoadoutData.colorScheme);
			shoulder = (ShoulderCosmetic) ValidateLoadoutGuid(current.shoulder, defaultLoadoutData.shoulder);
			flashLight = (PlayerFlashlight) ValidateLoadoutGuid(current.flashLight, defaultLoadoutData.flashLight);

			current = new PlayerLoadoutData
			{
				helmet = helmet,
				suit = suit,
				projection = projection,
				jetPack = jetPack,
				jetpackTrail = jetpackTrail,
				chest = chest,
				colorScheme = colorScheme,
				shoulder = shoulder,
				flashLight = flashLight
			};

			data.PlayerLoadout.LoadoutData = current;
			ValidateUnlockedItems(data);
		}

		/// <summary>
		/// Pairs each equipped item with the profile's matching current-default GUID. For an item
		/// that is not unlocked and has a default that is set, every achievement linked to the
		/// default's unlock definition is unlocked. The item is then force-set and the profile
		/// saved, once per achievement. Finally the default is marked unseen. When no achievements
		/// are linked, the item is skipped entirely, including the unseen mark.
		/// </summary>
		private static void ValidateUnlockedItems(IPlayerProfile data)
		{
			List<Tuple<GUIDUnion, GUIDUnion>> itemList = new() //Tuple<(Item)CurrentItem, (Item)Defaults>
			{
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.helmet, data.Profile.CurrentHelmetGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.suit, data.Profile.CurrentSuitGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.projection, data.Profile.CurrentProjectionGuid),
				new Tuple<GUIDUnion, GUIDUnion>(GUIDUnion.Of(data.PlayerLoadout.LoadoutData.jetPack), data.Profile.CurrentJetpackGuid),
				new Tuple<GUIDUnion, GUIDUnion>(GUIDUnion.Of(data.PlayerLoadout.LoadoutData.jetpackTrail), data.Profile.CurrentJetpackTrailGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.chest, data.Profile.CurrentChestGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.colorScheme, data.Profile.CurrentColorSchemeGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.shoulder, data.Profile.CurrentShoulderGuid),
				new Tuple<GUIDUnion, GUIDUnion>(data.PlayerLoadout.LoadoutData.flashLight, data.Profile.CurrentDefaultFlashlightGuid)
			};

			foreach (Tuple<GUIDUnion, GUIDUnion> item in itemList)
			{
				GUIDUnion itemGuid = item.Item1;
				GUIDUnion defaults = item.Item2;

				if (IsUnlocked(data, itemGuid)) //item if unlocked returns true
					continue;

				if (!defaults)
					continue;

				ObjectManager.instance.GetUnlockByGuid(defaults.Id, out UnlockItemDef def);
				List<AchievementDef> achievements = def?.FindAchievements();

				if (achievements is null || achievements.Count == 0)
					continue;

				foreach (AchievementDef achievementGroup in achievements)
				{
					GUIDUnion guid = achievementGroup.Guid;

					if (!data.UnlockedItems.IsUnlocked(guid))
					{
						data.UnlockedItems.TryUnlock(guid);
					}

					data.Profile.ForceSetItem(itemGuid.Id);

					PlayerProfile.instance.Profile.SaveProfile();
				}
				data.Unseen.TryUnlock(defaults);
			}
		}

		/// <summary>
		/// Requires both the GUID's boolean conversion and the unlock list to report true.
		/// </summary>
		public static bool IsUnlocked(IPlayerProfile data, GUIDUnion guid) => guid && data.UnlockedItems.IsUnlocked(guid);

		/// <summary>
		/// Validates object, if the currentItem is null, default is returned, otherwise currentItem is returned.
		/// </summary>
		/// <returns>Default item is returned if null, othwise CurrentItem is returned</returns>
		public static ItemDef ValidateLoadoutGuid(GUIDUnion currentItem, GUIDUnion defaultItem)
		{
			ObjectManager.instance.GetUnlockByGuid(currentItem.Id, out UnlockItemDef unlockCurrent);
			if (unlockCurrent == null)
			{
				ObjectManager.instance.GetUnlockByGuid(defaultItem.Id, out UnlockItemDef unlockDefault);

				return unlockDefault;
			}

			ObjectManager.instance.GetUnlockByGuid(currentItem.Id, out unlockCurrent);

			return unlockCurrent;
		}
	}
}
