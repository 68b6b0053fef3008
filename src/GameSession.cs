/*
 * Holds the state of one play session: the quest and its seed, the sectors, the active mutators,
 * the rewards given, and the ship loadout to spawn. LoadQuest builds the difficulty state and the
 * quest from SessionQuestAsset and Seed. It then registers starting and quest mutators and hands
 * the quest's sector sequence to the active session route and to the quest type's manager.
 * Mutators and other systems add global modifiers to lists, and the Apply methods run each one
 * against an orbit object or weapon whose tags match. GetPreservedState and LoadPreservedData
 * carry quest progress and cleared sectors across a save, and LoadShip spawns the ship from
 * ToLoadShipData and records its systems in PlayerShipManager.ShipSystemStatus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SYSALIN.Client.UI;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules;
using SYSALIN.Objects;
using SYSALIN.Space;
using FMODUnity;
using Gameplay;
using Gameplay.MissionDifficulty;
using Gameplay.Tags;
using UnityEngine;
using UnityEngine.Pool;
using Debugger = SYSALIN.Debug;
using Photon.Pun;
using ResourceAssets;
using Sirenix.Utilities;
using SYSALIN.Rewards;
using Gameplay.Mutators;
using Gameplay.Quests;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[Serializable]
[JsonObject(MemberSerialization.OptIn)]
public partial class GameSession {
	/// <summary>
	/// Set by GenerateSessionID and excluded from Unity serialization.
	/// </summary>
	[NonSerialized]
	public string GameSessionID;

	public bool IsHub;
	public bool GiveRewards;
	public int MaxPlayerCount;
	
	[NonSerialized]
	public bool IsEnding = false;

	[JsonIgnore]
	[NonSerialized]
	public bool IsAutoSaving = false;

	/// <summary>
	/// Falls back to 1 when there is no current client game or no player list, so LoadQuest always
	/// has a count to scale difficulty by.
	/// </summary>
	[JsonIgnore]
	public int PlayerCount => ClientGame.Current?.Players?.Count ?? 1;

	// Mutators
	[JsonProperty]
	public List<GUIDUnion> StartingMutators = new List<GUIDUnion>();
	
	/// <summary>
	/// Keyed by mutator GUID, so each mutator is held at most once; anything that changes this
	/// dictionary must set mutatorListDirty so ActiveMutators rebuilds its cached list.
	/// </summary>
	public Dictionary<GUIDUnion, Mutator> activeMutators = new Dictionary<GUIDUnion, Mutator>();
	public ReadOnlyCollection<Mutator> activeMutatorsList = null;
	public bool mutatorListDirty = false;

	/// <summary>
	/// Entries accumulate through RegisterGlobalOrbitObjectMods, and every entry is tested against
	/// each object passed to ApplyGlobalOrbitObjectMods.
	/// </summary>
	public List<OrbitObjectModConfig> globalOrbitObjectMods = new List<OrbitObjectModConfig>();
	
	public List<OrbitObjectSpawnModifier> globalOrbitObjectSpawnModifiers = new List<OrbitObjectSpawnModifier>();
	
	public List<OrbitObjectOnDeathModifier> globalOrbitObjectOnDeathModifiers = new List<OrbitObjectOnDeathModifier>();
	
	public List<WeaponSpawnModifier> globalWeaponSpawnModifiers = new List<WeaponSpawnModifier>();

	/// <summary>
	/// Pairs stat mods with a tag filter: the mods apply only to a target that passes HasTags on
	/// RequiredLocalTags and fails it on ExcludedLocalTags.
	/// </summary>
	public class OrbitObjectModConfig{
		public CsTag[] RequiredLocalTags;
		public CsTag[] ExcludedLocalTags;
		public StatMod[] Mods;
	}

	/// <summary>
	/// Elapsed whole and fractional minutes in UTC; for example, 90 seconds after
	/// SessionTimeStarted gives 1.5. If SessionTimeStarted was never assigned it holds the default
	/// DateTime, so the result is very large.
	/// </summary>
	public double TimeSinceStart() {
		return (DateTime.UtcNow - SessionTimeStarted).TotalMinutes;
	}
	
	/// <summary>
	/// QuestTimeStarted is stamped in LoadQuest right after the quest starts, so this measures time
	/// since that point.
	/// </summary>
	public double TimeSinceQuestLoaded() {
		return (DateTime.UtcNow - QuestTimeStarted).TotalMinutes;
	}

	// Game Session
	//=========================================================
	public void GenerateSessionID()
	{
		// Appends a new GUID in its default hyphenated text form, so every call replaces the ID
		// with a fresh one.
		GameSessionID = "Session_"+Guid.NewGuid();
		Debug.Log($"Generated New SessionID {GameSessionID}");
	}
	
	
	/// <summary>
	/// Rebuilds the read-only snapshot only when the dictionary has changed or no snapshot exists
	/// yet. Otherwise it returns the same instance, so a caller iterating it is not disturbed by
	/// AddMutator until the next read. Order follows the dictionary's enumeration.
	/// </summary>
	public ReadOnlyCollection<Mutator> ActiveMutators{
		get{
			if(mutatorListDirty || activeMutatorsList == null){
				activeMutatorsList = new ReadOnlyCollection<Mutator>(activeMutators.Values.ToList());
				mutatorListDirty = false;
			}
			return activeMutatorsList;
		}
	}

	/// <summary>
	/// Resolves each stored GUID to its mutator asset and adds it, then adds the quest's mutators.
	/// Because the starting ones go first, a quest mutator that shares a GUID with a starting one
	/// is logged as a duplicate and skipped.
	/// </summary>
	public void InitStartingMutators(){
		foreach(var mutatorId in StartingMutators){
			var mutator = new MutatorRef { GUID = mutatorId }.Asset;
			AddMutator(mutator);
		}
		LoadQuestMutators();

		
	}

	/// <summary>
	/// Null and duplicate mutators are logged and ignored, so repeated adds are harmless; only a
	/// real add marks the cached list dirty.
	/// </summary>
	public void AddMutator(Mutator mutator){
		if(mutator is null){
			Debugger.LogError("[GameSession.AddMutator] tried to add null mutator");
			return;
		}

		if (activeMutators.TryGetValue(mutator.GUID, out var existingMutator))
		{
			Debug.Log($"Attempted to add mutator {mutator.GUID} {existingMutator.name} to the session when it already existed! This error needs to be checked");
			return;

		}

		activeMutators.Add(mutator.GUID, mutator);
		mutatorListDirty = true;
	}

	public void LoadQuestMutators(){
		// Does nothing until ActiveQuest is set; LoadQuest assigns it before calling
		// InitStartingMutators.
		if(ActiveQuest is null) return;
		// The pooled list goes back to the pool once its items are added, so no reference to it
		// may be kept.
		var mutatorList = ListPool<Mutator>.Get();
		ActiveQuest.GetMutators(mutatorList);

		foreach(var mutator in mutatorList){
			AddMutator(mutator);
		}

		ListPool<Mutator>.Release(mutatorList);
	}

	/// <summary>
	/// Switches the effects of the active mutators (the components beside each Mutator) on or off.
	/// They register with GameSession.Instance, so this must be the session being played.
	/// </summary>
	public void SetMutatorEffectsActive(bool active){
		// Only MutatorEffectWeapon components are toggled; no on/off state is kept here, so
		// calling twice with the same value calls the same hook twice.
		foreach(var mutator in ActiveMutators){
			foreach(var effect in mutator.GetComponents<MutatorEffectWeapon>()){
				if(active){
					effect.OnMutatorActivated();
				}else{
					effect.OnMutatorDeactivated();
				}
			}
		}
	}

	/// <summary>
	/// Runs stat mods first, then spawn modifiers, then on-death modifiers, each list in
	/// registration order.
	/// </summary>
	public void ApplyGlobalOrbitObjectSpawnProperties(OrbitObject target){
		ApplyGlobalOrbitObjectMods(target);
		ApplyGlobalOrbitObjectSpawnModifier(target);
		ApplyGlobalOrbitObjectOnDeathModifier(target);
	}
	
	/// <summary>
	/// The arrays are stored as given, not copied, and registering the same set twice makes it
	/// apply twice.
	/// </summary>
	public void RegisterGlobalOrbitObjectMods(StatMod[] appliedMods, CsTag[] requiredTags, CsTag[] excludedTags){
		var newMods = new OrbitObjectModConfig{Mods = appliedMods, RequiredLocalTags = requiredTags, ExcludedLocalTags = excludedTags};
		globalOrbitObjectMods.Add(newMods);
		
	}
	
	public void ApplyGlobalOrbitObjectMods(OrbitObject target){
		foreach(var modConfig in globalOrbitObjectMods){
			if(target.HasTags(modConfig.RequiredLocalTags) && !target.HasTags(modConfig.ExcludedLocalTags)){
				target.AddStatModifiers(modConfig.Mods);
			}
		}
	}
	
	/// <summary>
	/// Null modifiers are dropped here, so the Apply loop never meets a null entry; the two
	/// registration methods below follow the same rule.
	/// </summary>
	public void RegisterOrbitObjectSpawnModifier(OrbitObjectSpawnModifier spawnModifier){
		if(spawnModifier is not null){
			globalOrbitObjectSpawnModifiers.Add(spawnModifier);
		}
	}
	
	/// <summary>
	/// Each registered modifier whose tag filter the target passes changes it, in registration
	/// order.
	/// </summary>
	public void ApplyGlobalOrbitObjectSpawnModifier(OrbitObject target){
		foreach(var spawnModifier in globalOrbitObjectSpawnModifiers){
			if(target.HasTags(spawnModifier.RequiredTags) && !target.HasTags(spawnModifier.ExcludedTags)){
				spawnModifier.ModifyOrbitObject(target);
			}
		}
	}
	
	public void RegisterOrbitObjectOnDeathModifier(OrbitObjectOnDeathModifier onDeathModifier){
		if(onDeathModifier is not null){
			globalOrbitObjectOnDeathModifiers.Add(onDeathModifier);
		}
	}
	
	
	public void ApplyGlobalOrbitObjectOnDeathModifier(OrbitObject target){
		foreach(var onDeathModifier in globalOrbitObjectOnDeathModifiers){
			if(target.HasTags(onDeathModifier.RequiredTags) && !target.HasTags(onDeathModifier.ExcludedTags)){
				onDeathModifier.ModifyOrbitObject(target);
			}
		}
	}
	
	public void RegisterWeaponProjectileSpawnModifier(WeaponSpawnModifier spawnModifier){
		if(spawnModifier is not null){
			globalWeaponSpawnModifiers.Add(spawnModifier);
		}
	}
	
	/// <summary>
	/// Uses each modifier's local tag lists against the weapon module's tags, in the same way as
	/// the orbit object filters.
	/// </summary>
	public void ApplyGlobalWeaponSpawnProperties(Gameplay.CompositeWeapons.CompositeWeaponModule weapon){
		foreach(var modifier in globalWeaponSpawnModifiers){
			if(weapon.HasTags(modifier.RequiredLocalTags) && !weapon.HasTags(modifier.ExcludedLocalTags)){
				modifier.ApplyEffect(weapon);
			}
		}
	}

	// SPAWNING
	//=========================================================

	public GUIDUnion ToLoadShipGuid;
	/// <summary>
	/// LoadShip returns null without it; Homunculus falls back to this loadout's override.
	/// </summary>
	public ShipLoadout ToLoadShipData;
	
	/// <summary>
	/// A default GUIDUnion here means no session override; see Homunculus.
	/// </summary>
	[NonSerialized]
	[JsonIgnore]
	public GUIDUnion HomunculusOverride;
	
	[NonSerialized]
	[JsonIgnore]
	public PreservedPlayerShip PreservedPlayerShip = null;
	
	public int InitialAlloys;
	public int InitialBiomass;

	/// <summary>
	/// Stays null until the first AddSessionReward call creates it.
	/// </summary>
	[NonSerialized]
	[JsonIgnore]
	public List<RewardModel> RewardsGiven;

	public RewardCollection SharedRewards = new();
	/// <summary>
	/// Static, so every session's non-local rewards reach the same subscribers.
	/// </summary>
	public static event Action<RewardModel> PushRewardToOthers;

	/// <summary>
	/// Add a reward to global session data. When a ship is saved, the session saves the rewards gained during session.
	/// </summary>
	/// <param name="reward">The reward to add to session</param>
	/// <param name="isLocal">Whether this reward stays local instead of being sent to the other players</param>
	public void AddSessionReward(RewardModel reward, bool isLocal, bool showImmediately = false)
	{
		// Non-local rewards are handed to PushRewardToOthers subscribers and are not put in
		// SharedRewards; local rewards go into SharedRewards. Both kinds then continue to the
		// display step.
		if (!isLocal)
			PushRewardToOthers?.Invoke(reward);
		else
			SharedRewards.Rewards.Add(reward);
		// Created before either branch, since both read RewardsGiven.
		RewardsGiven ??= new List<RewardModel>();
		// When shown immediately, a list reward backed by RewardsGiven is built with no time
		// limit, the reward is added to it, a one-shot FMOD sound is queued for its completion,
		// and the list is started. Otherwise the reward is only appended to RewardsGiven.
		if (showImmediately)
		{
			ListReward<RewardModel> rewardList = new ListReward<RewardModel>(RewardsGiven)
			{
				Duration = -1f, // Infinite duration 
				ListSectionHeaders = new List<string>()
				{
					"REWARDS_OBTAINED"
				}
			};
			reward.Add(rewardList);
			rewardList.Complete(() =>
			{
				FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/FE/UI_REWARD_NOTIF_A");
			});
			rewardList.Start();
		}
		else
		{
			RewardsGiven.Add(reward);
		}
	}

	
	/// <summary>
	/// Key -1 is the interdiction slot filled by SetInterdictionSector; null when that slot is
	/// empty.
	/// </summary>
	[JsonIgnore]
	public GameSessionSector InterdictionSector => AvailableSectors.TryGetValue(-1, out var sec) ? sec : null;
	
	/// <summary>
	/// Looked up again on every read from ActiveSectorId, so it is null whenever that id is not a
	/// key of AvailableSectors.
	/// </summary>
	[JsonIgnore]
	public GameSessionSector ActiveSector => GetSectorById(ActiveSectorId);
	

	// Sector management
	//=========================================================
	[NonSerialized]
	public int ActiveSectorId = 0;
	/// <summary>
	/// Serialized with the session; LoadAwakeningData fills it from the loadout's additional assets
	/// only when it is still null.
	/// </summary>
	[JsonProperty]
	public List<ScriptableObjectRef> AdditionalSectors;
	
	/// <summary>
	/// Keyed by sector id, with -1 reserved for the interdiction sector.
	/// </summary>
	[NonSerialized]
	[JsonIgnore]
	public Dictionary<int,GameSessionSector> AvailableSectors = new Dictionary<int, GameSessionSector>();
	
	[NonSerialized]
	[JsonIgnore]
	public GameSessionSector OffWorldSector;
	
	[NonSerialized]
	[JsonIgnore]
	public GameSessionSector EndRunSessionSector;
	
	[NonSerialized]
	[JsonIgnore]
	public GameSessionSector PreserveSessionSector;
	
	/// <summary>
	/// Kept apart from AvailableSectors[-1]; GetSectorIndex compares against this field, not
	/// against the dictionary slot.
	/// </summary>
	[NonSerialized]
	[JsonIgnore]
	public GameSessionSector interdictionSector;

	/// <summary>
	/// Only the active sector id and -1 count as available, whatever AvailableSectors holds.
	/// </summary>
	public bool IsSectorAvailable(int id) {
		return id == ActiveSectorId || id == -1;
	}

	/// <summary>
	/// Returns null for an id that is not a key of AvailableSectors.
	/// </summary>
	public GameSessionSector GetSectorById(int id, bool includeNextSection = false) {
		if (AvailableSectors.TryGetValue(id, out var sec)) return sec;

		return null;
	}
	
	public void SetInterdictionSector(GameSessionSector sector) {
		// TryAdd leaves an existing entry in place, so the first sector set for -1 stays until
		// that key is removed.
		AvailableSectors.TryAdd(-1, sector);
	}

	// Returns -1 to be known as interdiction.
	public int GetSectorIndex(Code.Gameplay.Sector sec){
		// Returns -1 for the interdiction sector and otherwise the sector's position in dictionary
		// enumeration, not its key. For example, with keys added in the order 3 then 5, the sector
		// under key 5 gives 1. A sector not found gives 0, the same as the first entry.
		if(sec.GameSessionSector == interdictionSector){
			return -1;
		}
		else{
			var index = 0;
			foreach(var gameSessionSector in AvailableSectors){
				if(gameSessionSector.Value == sec.GameSessionSector){
					return index;
				}
				index++;
			}
		}
		return 0;
	}

	/// <summary>
	/// When null, LoadQuest takes the first quest asset from activeQuestManager.
	/// </summary>
	[JsonProperty]
	public QuestAssetRef SessionQuestAsset;

	/// <summary>
	/// Feeds both the Xoshiro generator in LoadQuest and QuestGenerator.Create, so the same seed
	/// reproduces the same derived values.
	/// </summary>
	[JsonProperty]
	public int Seed;
	/// <summary>
	/// LoadPreservedData clears this; the switch at the end of LoadQuest matches no case for null,
	/// so no manager is activated then.
	/// </summary>
	public QuestTypeManager activeQuestManager;

	public PreservedQuest preservedQuestData;
	[NonSerialized]
	public DifficultyState difficultyState;

	[NonSerialized]
	public Quest ActiveQuest;
	
	[NonSerialized]
	public DateTime SessionTimeStarted;
	
	[NonSerialized]
	public DateTime QuestTimeStarted;

	public void LoadQuest(PreservedQuest preservedQuest = null){
		
		// Draws from this generator are used in a fixed order: one for the difficulty state when a
		// quest asset already exists, then one for a fresh quest's seed. Reordering the draws
		// changes both values for a given Seed. With no quest asset, the difficulty comes from
		// activeQuestManager instead, and the first draw becomes the quest seed.
		var seed = new Xoshiro256pp((ulong)Seed);
		
		if(SessionQuestAsset is null){
			// We don't have an assigned quest asset, so lets assign a new one to start
			SessionQuestAsset = activeQuestManager.GetFirstQuestAsset();
			SetDifficultyState();
		}else{
			difficultyState = SessionQuestAsset.Asset.GetDifficultyState(seed.NextUInt());
		}
		// The players' count scales the run through the player-count table (when one is shipped).
		var playerCountTable = DifficultyPlayerCountTable.Current;
		// The property pattern also treats a null setups list as empty, so no player-count config
		// is added unless the table has entries.
		if(playerCountTable.setups is { Count: > 0 }){
			difficultyState.AddConfig(playerCountTable.GetConfig(PlayerCount));
		}

		// Load the assets from before
		ActiveQuest = QuestGenerator.Create(SessionQuestAsset.Asset, Seed);

		// A restored quest skips GenerateSeed and SetDifficultyState, so the difficulty state
		// built above is not handed to it.
		if(preservedQuest is not null){
			ActiveQuest.Restore(preservedQuest);
		}else{
			ActiveQuest.GenerateSeed(seed.NextUInt());
			ActiveQuest.SetDifficultyState(difficultyState);
		}

		// Load comes before Start, and the mutators are initialised after both, so
		// LoadQuestMutators sees the started quest.
		ActiveQuest.Load();
		ActiveQuest.Start();
		QuestTimeStarted = DateTime.UtcNow;
		InitStartingMutators();

		// The quest's sectors are the route the ship jumps along, each reached through the void
		// sector at its index; the quest type's manager follows the run from here.
		GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors = ActiveQuest.sectorSequence;
		// One void sector is made for each quest sector, sharing its index; for example, a sector
		// named Alpha with index 2 gets a void sector named "Void Alpha" with index 2 and type
		// Void.
		GameSessionDataManager.ActiveSession.Route.SectorCollection.VoidSectors = ActiveQuest.sectorSequence
			.Select(sector => new GameSessionSector("Void " + sector.SectorName, sector.SectorIndex) { SectorType = SectorTypes.Void }).ToList();
		// Only survivor and endless managers are activated; any other type does nothing here.
		switch (activeQuestManager)
		{
			case SurvivorQuestManager survivor:
				survivor.ActivateQuest(this, ActiveQuest);
				break;
			case EndlessQuestManager endless:
				endless.ActivateEndlessQuest(this, ActiveQuest as EndlessQuest);
				break;
		}
	}
	
	/// <summary>
	/// UnloadAssets unloads the entries in OfflineAssets; NetAssets is not touched there.
	/// </summary>
	public List<GameSessionAsset> OfflineAssets;
	public List<GameSessionAsset> NetAssets;

	/// <summary>
	/// Acts only when preserved data exists with an assigned quest asset. Every completed sector id
	/// must already be a key after createInitialPreserveSectors, or the indexer throws
	/// KeyNotFoundException. If the saved current sector is missing, the lowest key is used, and
	/// First throws when AvailableSectors is empty.
	/// </summary>
	public void LoadPreservedData(){
		if(preservedQuestData != null && !preservedQuestData.QuestAsset.IsUnassigned()){
			SessionQuestAsset = preservedQuestData.QuestAsset.GetAsQuestRef();
			Seed = preservedQuestData.Seed;
			activeQuestManager = null;
			createInitialPreserveSectors();
			foreach(var sector in preservedQuestData.CompletedSectors){
				AvailableSectors[sector.SectorId].MarkClear();
			}
			if(AvailableSectors.ContainsKey(preservedQuestData.CurrentSector)){
				ActiveSectorId = preservedQuestData.CurrentSector;
			}else{
				ActiveSectorId = AvailableSectors.OrderBy(x => x.Key).First().Key;
			}
			Debug.Log("Load Preserve");
		}
	}

	/// <summary>
	/// Needs both SessionQuestAsset and activeQuestManager to be set.
	/// </summary>
	public void SetDifficultyState(){
		difficultyState = SessionQuestAsset.Asset.GetDifficultyState(activeQuestManager.GenerateSessionSeed());
	}
	
	// NET & SAVE FUNCTIONALITY
	// --------------------------------------
	
	public void UnloadAssets(bool asHost){
		// Throws if OfflineAssets is null.
		foreach(var asset in OfflineAssets){
			asset.UnloadAsset();
		}
	}
	
	/// <summary>
	/// Uses the session's contract resolver and the minified GUIDUnion converter, and skips
	/// reference loops instead of throwing. FromJObject uses the same resolver and converter, so
	/// the two round-trip.
	/// </summary>
	public JObject AsJObject(){
		JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
		{
			ContractResolver = GameSessionContractResolver.GetResolver(),
			Formatting = Formatting.None,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore
		};
		jsonSettings.Converters.Add(new GUIDUnionConverterMinified());


		return JObject.FromObject(this, JsonSerializer.Create(jsonSettings));
	}
	
	/// <summary>
	/// Unknown JSON members are ignored, and Replace makes deserialized collections replace the
	/// ones from field initialisers (such as StartingMutators) instead of adding to them.
	/// </summary>
	public static GameSession FromJObject(JObject jObj){
		var jsonSettings = new JsonSerializerSettings()
		{
			ContractResolver = GameSessionContractResolver.GetResolver(),
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Converters = { new GUIDUnionConverterMinified() },
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		return jObj.ToObject<GameSession>(JsonSerializer.Create(jsonSettings));
	}

	/// <summary>
	/// Gathers achievement actions from the local player's carried item, then adds one from each
	/// mutator that returns one, and spawns one copy of the carried item per achievement. For
	/// example, one action on the item and two mutator results give three copies. Without a carried
	/// item nothing is spawned. Each copy spawns at the origin, but its init data records the
	/// carried item's position and rotation as the drop location.
	/// </summary>
	public void OnSessionEnd(){
		var localPlayer = PUN2_OpsiveUCC.LocalPlayerType.LocalPlayer.CarriedItem;
		var achievements = localPlayer?.ItemActions?.OfType<AddAchievementOnDestroyCarryable>()?.ToList();

		UnloadAssets(true);
		
		// After we've unloaded assets, we can grab from the mutators the achievements.
		foreach(var mutator in activeMutators.Values){
			// Created here because the null-conditional chain above leaves it null when there is
			// no carried item or no item actions.
			achievements ??= new List<AddAchievementOnDestroyCarryable>();
			var results = mutator.GetAchievementOnDestroyCarryable();
			if(results is not null){
				achievements.Add(results);
			}
		}

		if (localPlayer != null && achievements != null && achievements.Any()) {
			foreach (var achievement in achievements) {
				var droppedItem = PUN2_OpsiveUCC.ItemSpawnManager.SpawnItem(localPlayer.ResourceAssetDefinition, 1, Vector3.zero,
					false,
					(spawnedObject) => {
						CarryableItem.ItemInitDataHistory itemInitData = new CarryableItem.ItemInitDataHistory {
							lastOwningPlayer = localPlayer.Owner,
							dropLocation = new(localPlayer.transform.position, localPlayer.transform.rotation),
							dropInstanceId = ((CarryableItem)spawnedObject).RuntimeSiblingIndex,
						};
						var carryableItem = spawnedObject.gameObject.GetComponent<CarryableItem>();
						carryableItem.ItemInitData = itemInitData;
					});
				PhotonView.Get(droppedItem).gameObject.GetComponent<AddAchievementOnDestroyCarryable>().Achievement = achievement.Achievement;
			}
		}
	}

	/// <summary>
	/// Records the quest asset path, seed, quest progress when a quest exists, the current sector,
	/// and the cleared sector ids in ascending key order. For example, keys -1, 0 and 1 with -1 and
	/// 0 cleared give [-1, 0]. SessionQuestAsset must be set.
	/// </summary>
	public PreservedGameSession GetPreservedState() {
		var preservedSession = new PreservedGameSession();
		preservedSession.assetRef = SessionQuestAsset.ResourcePath;
		preservedSession.Seed = Seed;
		var quest = ActiveQuest;
		if(quest is not null){
			preservedSession.CurrentQuestData = quest.GetProgress();
		}

		preservedSession.currentSector = ActiveSectorId;
		var sectors = new List<int>();
		var orderedSectors = AvailableSectors.OrderBy(x => x.Key);
		foreach (var availableSector in orderedSectors) {
			if (availableSector.Value.IsClear) sectors.Add(availableSector.Key);
		}
		preservedSession.completedSectors = sectors;
		return preservedSession;
	}
	
	/// <summary>
	/// A non-default session override wins; otherwise the loadout's override is used, and the
	/// result is null when there is no loadout.
	/// </summary>
	public ResourceAssets.CarryableRef Homunculus {
		get {
			if (!Equals(HomunculusOverride, default(GUIDUnion))) return new CarryableRef { GUID = HomunculusOverride };
			return ToLoadShipData?.HomunculusOverride;
		}
	}

	public void SetupProgressTracker() {
		// Resolves a fixed GUID to an asset; the result is null if the asset is missing or is not
		// a QuestBrief.
		var missionBrief = GUIDUnion.GetAssetFromGUID(GUIDUnion.Parse("8de4c865790f4a6887cadd708446510f"))?.Asset as QuestBrief;
		var progressTracker = GameObject.FindObjectOfType<SessionProgressTracker>();
		// With no SessionProgressTracker in the scene, nothing is updated.
		if (progressTracker != null) {
			progressTracker.QuestBrief = missionBrief;
			progressTracker.UpdateUI();
		}
	}
	
	// Direct Load Ship Data
	//=======================================================
	public PlayerControlledShip LoadShip()
	{
		// Instantiates the ship at the origin from ToLoadShipData, places shelf payloads that the
		// fresh ship lacks, and records its system state for PlayerShipManager.
		if(ToLoadShipData is null)
		{
			Debugger.LogError("[GameSession] No Ship Data to Load when loading ship.");
			return null;
		}
		
		//ShipLoadout Setup
		var ship = ToLoadShipData.InitializeShip(Vector3.zero, Quaternion.identity);
		ship.DisableShields();
		// Apply Missing Resources To Ship.
		foreach (var socket in ToLoadShipData.GetAllShelves()) {
			// Skips entries without a payload; the pattern also binds the payload for the adds
			// below.
			if(socket is not {Payload: { } embeddedResource}) continue;
			bool found = false;
			// None Shelves
			foreach (var newResourceSocket in ship.BuildSocketController.EmbeddableResources) 
			{
				if (socket.SocketId == newResourceSocket.Socket) {
					found = true;
					break;
				}
			}
			// An entry whose socket id is not among the ship's embeddable resources gets its
			// payload put on the core system socket whose ReferenceId matches; FirstOrDefault
			// passes null when none does.
			if(found == false) 
			{
				ship.AddPayloadToSocket(embeddedResource, ship.BuildSocketController.CoreSystemSockets.FirstOrDefault(x => x.ReferenceId == socket.SocketId), true);
				continue;
			}
			found = false;
			// Core Shelves
			foreach (var newCoreResourceSocket in ship.CoreResourceShelf.CachedFixedSockets) {
				if (socket.SocketId == newCoreResourceSocket.Socket) {
					found = true;
					break;
				}
			}
			// An entry found among embeddable resources is then checked against the core resource
			// shelf's fixed sockets, and it is added in the same way when absent there.
			if(found == false) 
			{
				ship.AddPayloadToSocket(embeddedResource, ship.BuildSocketController.CoreSystemSockets.FirstOrDefault(x => x.ReferenceId == socket.SocketId), true);
			}
		}
		
		// A fresh logger replaces the static status each time a ship is loaded, and every field is
		// read from the ship just built.
		PlayerShipManager.ShipSystemStatus = new PlayerShipManager.SystemStatusLogger();
		PlayerShipManager.ShipSystemStatus.ShipHealth                    = ship.Health;
		PlayerShipManager.ShipSystemStatus.ShipIntegrityState            = (int)ship.ActiveHull.Integrity;
		PlayerShipManager.ShipSystemStatus.WepOneEnabled                 = ship.Hardpoint1OverrideOffline;
		PlayerShipManager.ShipSystemStatus.WepOneOffline                 = ship.Hardpoint1OverrideOffline;
		PlayerShipManager.ShipSystemStatus.WepTwoEnabled                 = ship.Hardpoint2OverrideOffline;
		PlayerShipManager.ShipSystemStatus.WepTwoOffline                 = ship.Hardpoint2OverrideOffline;
		PlayerShipManager.ShipSystemStatus.DrillOverrideEnabled          = ship.DrillComponent.Settings.OverrideOfflineState;
		PlayerShipManager.ShipSystemStatus.OxygenOverrideEnabled         = ship.Oxygen.Settings.OverrideOfflineState;
		PlayerShipManager.ShipSystemStatus.ShieldOverrideEnabled         = ship.ShipShield.Settings.OverrideOfflineState;
		PlayerShipManager.ShipSystemStatus.PlayerVisionStatus            = (int)ship.DroneDisplayWarningState;
		PlayerShipManager.ShipSystemStatus.ShipSilhouetteStatus          = ship.ActiveHull.Silhouette;
		PlayerShipManager.ShipSystemStatus.ShipStatus                    = ship.ShipStatus;
		PlayerShipManager.ShipSystemStatus.LightConditionStatus          = (int)ship.LightCondition;
		PlayerShipManager.ShipSystemStatus.DamageStressStatus            = ship.DamageStress;
		PlayerShipManager.ShipSystemStatus.CurrentThrust                 = ship.CurrentThrust;
		PlayerShipManager.ShipSystemStatus.RemainingHealth               = ship.Health;
		PlayerShipManager.ShipSystemStatus.ShipShieldHealth              = ship.ShipShield.ShieldCurrentHealth;
		PlayerShipManager.ShipSystemStatus.ShipOPStepLevel               = ship.DrillComponent.Settings.OverloadLevel;
		PlayerShipManager.ShipSystemStatus.LowerHardpointOVRDOverload    = ship.Hardpoint1ForceOffline;
		PlayerShipManager.ShipSystemStatus.UpperHardpointOVRDOverload    = ship.Hardpoint2ForceOffline;
		PlayerShipManager.ShipSystemStatus.TractorBeamOverride           = ship.DrillComponent.Settings.ForceOffline;
		PlayerShipManager.ShipSystemStatus.ShieldOverride                = ship.ShipShield.Settings.ForceOffline;
		PlayerShipManager.ShipSystemStatus.SheildAsymmetricalOverrideLow = ship.SettingsLow.ForceOffline;
		PlayerShipManager.ShipSystemStatus.ShieldAsymmetricalOverrideUp  = ship.SettingsUp.ForceOffline;
		PlayerShipManager.ShipSystemStatus.ShipOxygenStepLevel           = ship.Oxygen.Settings.OverloadLevel; //Players Current Oxygen Level
		PlayerShipManager.ShipSystemStatus.ShipCurrentO2                 = ship.Oxygen.CurrentOxygen;
		PlayerShipManager.ShipSystemStatus.HasReverseThrusters           = ship.Config.ReverseThrusters;
		PlayerShipManager.ShipSystemStatus.HomunculusState               = PlayerShipManager.GetPlayerData().HomunculusCarryState;
		return ship;
	}

	
	public void OnPlayerShipSet()
	{
	}
}
