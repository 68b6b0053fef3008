/*
 * Quest data and the endless quest generator. QuestGenerator.Create picks a builder by quest type.
 * For endless quests it takes the configuration's base parameters, adds the asset and seed, and
 * constructs an EndlessQuest. The constructor seeds one System.Random, jitters the starting enemy
 * level and generates the first two sections. Each later section is built by
 * EndlessQuestUtils.GenerateSection from parameters the quest prepares. Main objectives are drawn
 * without repeats within a chapter, side objectives with repeats, and sector assets are not reused
 * until all have been used. EndCurrentSection advances the players one section and keeps one
 * section generated ahead, and the quest's used-objective, used-sector and sector-id state is
 * carried from one section to the next.
 */
using System;
using System.Linq;
using Code.Utilities.Attributes;
using System.Collections;
using SYSALIN.Client.UserData;
using System.Collections.Generic;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship;
using SYSALIN.Ship.Repair;
using SYSALIN.Ship.Hull;
using Code.Gameplay;
using Gameplay.Loot;
using JetBrains.Annotations;
using UnityEngine.Serialization;
using Newtonsoft.Json;
using PlayFab;
using UnityEngine;
using Random=System.Random;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using Gameplay.Mutators;
using Opsive.BehaviorDesigner.Runtime.Tasks.Actions.Overrides;
using SYSALIN.Rewards;
using Photon.Pun;
using Sirenix.OdinInspector;
using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// Pairs an objective asset with a range of objective numbers; by the tooltips, a bound of 0
    /// leaves that side of the range open.
    /// </summary>
    [Serializable]
    public class ObjectiveDefinition
    {
        /// <summary>
        /// FormerlySerializedAs lets data saved under the older lowercase field names load into
        /// these fields.
        /// </summary>
        [FormerlySerializedAs("objectiveData")]
        public ObjectiveData? ObjectiveData;
        [FormerlySerializedAs("minObjectiveNumber"), Tooltip("0=any value")]
        public int MinObjectiveNumber;
        [FormerlySerializedAs("maxObjectiveNumber"), Tooltip("0=any value")]
        public int MaxObjectiveNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsValid(int objNumber)
        {
            return true;
        }
    }



    [Serializable]
    public partial class Quest : IScenario
    {
        public string? AssetName;

        public QuestType QuestType;

        public QuestState State;

        /// <summary>
        /// These runtime fields are excluded both from Json.NET output (JsonIgnore) and from
        /// Unity/.NET serialization (NonSerialized), so a deserialized quest has them at their
        /// defaults.
        /// </summary>
        [JsonIgnore]
        [NonSerialized]
        public GameSessionSector? StartSector;

        [JsonIgnore]
        [NonSerialized]
        public GameSessionSector? ExitSector;

        [JsonIgnore]
        [NonSerialized]
        public QuestAsset? Asset = null;

        protected List<GameSessionSector>? _questSectors;

        [JsonIgnore]
        [NonSerialized]
        public List<Classifier>? Classifiers;
        
        [JsonIgnore]
        [NonSerialized]
        public List<Mission>? QuestMissions = null;
        
        
        [JsonIgnore]
        [NonSerialized]
        public Objective? InterdictionObjective = null;

        [JsonIgnore]
        [NonSerialized]
        public bool HasFailed;

        [JsonIgnore] 
        [NonSerialized]
        public QuestResult? Result = null;

        [JsonIgnore]
        [NonSerialized]
        public List<RewardModel>? RewardsGiven = null;
        
        /// <summary>
        /// These counters and the chance are skipped by Json.NET, but without NonSerialized they
        /// remain ordinary serialized public fields for Unity.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int InterdictionCounter = 0;
        [Newtonsoft.Json.JsonIgnore]
        public int JumpCounter = 0;
        [Newtonsoft.Json.JsonIgnore]
        public float CurrentInterdictionChance = 0;
        
        protected GameSessionSector? _offWorldSector;
        /// <summary>
        /// Backing field for Seed. EndlessQuest writes it directly in its constructor, and
        /// QuestGenerator.Create then sets Seed again to the same value.
        /// </summary>
        protected int _seed;
        
        [JsonIgnore]
        public virtual List<GameSessionSector> QuestSectors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        
        [JsonIgnore]
        public List<Mission> Missions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [JsonIgnore]
        public List<GameSessionSector> Sectors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [JsonIgnore]
        public bool AllowsInterdiction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }
        
        [JsonIgnore]
        public bool AllowsSaving
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }
        
        
        [JsonIgnore]
        public virtual bool CanBeInterdicted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [JsonIgnore]
        public virtual GameSessionSector InterdictionSector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public (bool, bool) NextJumpInterdictionCheck(int seed = 0)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MarkInterdictionEntered()
        {
        }

        [JsonIgnore]
        public GameSessionSector OffWorldSector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        
        [JsonIgnore]
        public int Seed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _seed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _seed = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetStartSector(GameSessionSector startSector)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetExitSector(GameSessionSector exitSector)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Mission? GetMission(int missionId)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IQuestLogic>? GetAllLogic()
        {

            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }

        /// <summary>
        /// Takes the classifiers of the quest's classifier assets as its own: each asset, its
        /// conditions and its actions are owned by this quest, and their dynamic logic is bound to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeClassifiers()
        {
            // The list is replaced before the asset check. A quest without an asset or classifier
            // assets therefore ends with an empty list rather than null, and a repeated call drops
            // earlier entries.
            Classifiers = new List<Classifier>();
            if (Asset?.ClassifierAssets == null)
            {
                return;
            }

            foreach (ClassifierData data in Asset.ClassifierAssets)
            {
                // Null entries and entries without a classifier are skipped rather than added as
                // null.
                if (data == null || data.classifier == null)
                {
                    continue;
                }

                // The back-references run from the data to this quest, and from the classifier,
                // its conditions and its actions to the data. Any condition or action can thus be
                // traced to its ClassifierData and through it to the quest.
                data.scenarioOwner = this;
                data.classifier.ClassifierOwner = data;
                foreach (var condition in data.classifier.ConditionsToCheck)
                {
                    condition.classifierOwner = data;
                }
                foreach (var action in data.classifier.ActionsToCheck)
                {
                    action.classifierOwner = data;
                }
                data.classifier.SetDynamicReferences(this);
                Classifiers.Add(data.classifier);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GameSessionSector? RequestSector(int id, bool includeNextSection = false)
        {
            return default;
        }

        /// <summary>
        /// What a preserved session keeps of the quest: its asset, its seed and its sector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PreservedQuest? GetProgress()
        {
            // The resume sector is the current sector, else the start sector, else 0 when neither
            // is set.
            var progress = GetPreservableData();
            progress.QuestAsset = assetGuid;
            progress.CurrentSector = (currentSector ?? StartSector)?.SectorIndex ?? 0;
            return progress;
        }
    }

    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/Quest", order = 51)]
    public partial class QuestAsset : ScriptableObject, ISelfReferencingResourceAsset
    {
        /// <summary>
        /// Serialized id of this asset; ContainerGuid below reads and writes it.
        /// </summary>
        [SerializeField]
        public GUIDUnion assetGuid;

        [GameSessionDataRef]
        public ScriptableObjectRef? OverrideGameSessionData;

        public QuestType QuestType;

        public bool StartsInVoid = false;

        public bool AllowsSaving = false;

        public EndlessQuestConfiguration? EndlessQuestConfiguration;

        public SurvivorQuestConfiguration? SurvivorQuestConfiguration;

        public List<MutatorRef>? ForcedMutators;

        [BoolToggleButtons("Allow Whitelisted Mutators Only", " Allow All Mutators")]
        public bool UseMutatorWhitelist = false;

        public List<MutatorRef>? MutatorWhitelist;

        public LootTable? LootTable;

        [Tooltip("Will default to this if Fabricator doesn't have an override")]
        public FabricatorUpgradeData? FabricatorUpgradeData;

        // Asset dependencies
        public Code.Gameplay.SolarSystem SolarSystem;
        
        [SectorRef]
        public List<ScriptableObjectRef>? SectorAssets;
        
        public List<ClassifierData>? ClassifierAssets;

        [MissionDataRef]
        public ScriptableObjectRef? InitializationMission;
        
        [MissionDataRef]
        public List<ScriptableObjectRef>? InitializationMissionFollowups;

        public List<ShipLoadoutRestriction>? ShipRestrictions;
        
        /// <summary>
        /// Starts as a new instance, so a freshly created asset has non-null completion rewards;
        /// Rewards further down has no such initializer.
        /// </summary>
        public RewardConfiguration? CompletionRewards = new RewardConfiguration();
        
        [BoolToggleButtons("True","False")]
        public bool AllowsInterdiction = false;
        
        /// <summary>
        /// SerializeReference lets the array hold instances of ScenarioCriteria subclasses, each
        /// serialized with its own type.
        /// </summary>
        [SerializeReference]
        public ScenarioCriteria[]? InterdictionCriteria;
        
        public float StartingInterdictionChance = 0.2f;
        public float InterdictionChanceIncrementPerJump = 0.2f;
        public float InterdictionChanceCap = 0.5f;
        public float InstantInterdictionChance = 0.1f;
        public float InterdictionChanceOnReset = 0.5f;
        
        public RewardConfiguration? Rewards;

        [Serializable]
        public class ShipLoadoutRestriction
        {
            public List<ShipLoadoutDataRef>? Loadouts;
        }

        /// <summary>
        /// Exposes assetGuid for ISelfReferencingResourceAsset; setting it changes the serialized
        /// field.
        /// </summary>
        public GUIDUnion ContainerGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => assetGuid;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                assetGuid = value;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Code.Gameplay.SolarSystem GetSolarSystem()
        {
            return default;
        }

        /// <summary>
        /// Every objective the quest's configurations name: the endless main, side, interdiction
        /// and boss objectives and the survivor objective, each once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ObjectiveData>? GetAllObjectiveData()
        {
            // References are gathered first, nulls included, and resolved afterwards. A reference
            // that is null or fails TryGetData is dropped. Contains keeps an objective named in
            // several places, such as a main list and a boss entry, only once, in first-seen
            // order.
            var refs = new List<ObjectiveDataRef?>();
            if (EndlessQuestConfiguration != null)
            {
                refs.AddRange(EndlessQuestConfiguration.MainObjectiveDefinitions ?? new List<ObjectiveDataRef>());
                refs.AddRange(EndlessQuestConfiguration.SideObjectiveDefinitions ?? new List<ObjectiveDataRef>());
                refs.Add(EndlessQuestConfiguration.InterdictionObjectiveDefinition);
                // SolarSystemBosses is a struct field and cannot be null, so only its list needs a
                // null fallback.
                foreach (var system in EndlessQuestConfiguration.SolarSystemBosses.SolarSystemConfig ?? new List<SolarSystemBossOptions>())
                {
                    foreach (var boss in system.BossOptions ?? new List<BossObjectiveConfig>())
                    {
                        refs.Add(boss.Objective);
                    }
                }
            }
            if (SurvivorQuestConfiguration != null)
            {
                refs.Add(SurvivorQuestConfiguration.SurvivorObjectiveData);
            }

            var all = new List<ObjectiveData>();
            foreach (var reference in refs)
            {
                if (reference != null && reference.TryGetData(out var data) && !all.Contains(data))
                {
                    all.Add(data);
                }
            }
            return all;
        }
    }

    public partial class EndlessQuest : Quest
    {
        /// <summary>
        /// Resolved in the constructor, which throws when it is null. That is why the methods below
        /// use the null-forgiving operator on it.
        /// </summary>
        private readonly EndlessQuestConfiguration? _configuration;
        /// <summary>
        /// One seeded generator for every draw: the system, side counts, objectives, difficulties,
        /// sectors and bosses. A seed reproduces the same quest only if these draws happen in the
        /// same order.
        /// </summary>
        private readonly Random _random;
        /// <summary>
        /// All sections generated so far, in order. Entries before _currentSectionIndex have been
        /// left, the entry at it is current, and normally one more past it is already generated.
        /// </summary>
        private readonly List<GameSessionSection> _sections = new List<GameSessionSection>();
        private int _currentSectionIndex;
        /// <summary>
        /// Next free sector id. It goes into each section's parameters and is read back from the
        /// results, so ids keep rising across sections.
        /// </summary>
        private int _nextSectorId;
        /// <summary>
        /// Index into the configuration's SolarSystems for the chapter being generated, or -1 when
        /// there are none. It is drawn at the start and again after each boss section.
        /// </summary>
        private int _systemIndex;
        private int _bossesDefeated;
        /// <summary>
        /// Main objectives drawn in the current chapter. It is cleared when a boss section ends the
        /// chapter, or when all have been used and no boss section follows.
        /// </summary>
        private List<ObjectiveDataRef> _usedMainObjectives = new List<ObjectiveDataRef>();
        /// <summary>
        /// Sector assets already given to objectives. It is kept across chapters, so every sector
        /// asset is used once before any repeats.
        /// </summary>
        private List<Code.Gameplay.Sector> _usedSectors = new List<Code.Gameplay.Sector>();
        /// <summary>
        /// Filled by one of the Prepare methods and consumed by GenerateSection, so preparation
        /// must come first.
        /// </summary>
        private QuestSectionGenerationParameters _sectionParameters;

        /// <summary>
        /// The enemy level the next section is generated at.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int EnemyLevel;

        [Newtonsoft.Json.JsonIgnore]
        public EndlessQuestGenerationContext Context
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [Newtonsoft.Json.JsonIgnore]
        public override bool CanBeInterdicted
        {
            // False before any section exists and whenever the current section has no interdiction
            // sector.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => InterdictionSector != null;
        }

        public override GameSessionSector InterdictionSector
        {
            // The null-forgiving operator hides that this is null without a current section or
            // without an interdiction sector in it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CurrentSection?.InterdictionSector!;
        }

        /// <summary>
        /// The section the players are in; null before the first is generated.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public GameSessionSection? CurrentSection =>
            _currentSectionIndex < _sections.Count ? _sections[_currentSectionIndex] : null;

        /// <summary>
        /// The section generated ahead of the current one; null before it is generated.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public GameSessionSection? NextSection =>
            _currentSectionIndex + 1 < _sections.Count ? _sections[_currentSectionIndex + 1] : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndlessQuest(EndlessQuestGenerationParameters parameters) : base(parameters.QuestAsset)
        {
            // A configuration given in the parameters wins over the asset's.
            _configuration = parameters.Configuration ?? parameters.QuestAsset?.EndlessQuestConfiguration;
            if (_configuration == null)
            {
                throw new Exception("An endless quest needs its EndlessQuestConfiguration!");
            }
            _seed = parameters.Seed;
            _random = new Random(parameters.Seed);
            EndlessMode = true;
            int jitter = _configuration.EnemyLevelJitter;
            // Next's upper bound is exclusive, so the offset runs from -jitter to +jitter
            // inclusive. Example: base 4 and jitter 2 give a level from 2 to 6. A jitter of 0 or
            // less draws nothing from the generator, which shifts every later draw.
            EnemyLevel = parameters.EnemyLevel + (jitter > 0 ? _random.Next(-jitter, jitter + 1) : 0);
            // Sections are generated here, after the jitter draw, so this order is part of what a
            // seed reproduces.
            GenerateStartingSection();
            EndlessQuestStore.Register(this);
        }

        /// <summary>
        /// Generates the first section, whose first sector the quest starts in, and the section
        /// after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateStartingSection()
        {
            // The system is drawn first so it can be handed to the first section as its
            // SolarSystem.
            _systemIndex = GenerateSystemIndex();
            GenerateNextSection();
            // ObjectiveSectors[0] is the main or boss objective's sector, because GenerateSection
            // adds that objective before any side objectives.
            currentSector = _sections[0].ObjectiveSectors![0];
            StartSector = currentSector;
            // Pre-generates section 1, so NextSection exists from the start.
            GenerateNextSection();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PickNextSideObjectiveCount()
        {
            // The exclusive upper bound makes the count run from 0 to SideObjectiveMaxInterval
            // inclusive. A negative setting is clamped and yields 0. Example: the default 3 gives
            // 0, 1, 2 or 3.
            return _random.Next(0, Math.Max(0, _configuration!.SideObjectiveMaxInterval) + 1);
        }

        /// <summary>
        /// Generates the section after the last one: a boss section once the chapter's main
        /// objectives are used up and its solar system has a boss, else an ordinary one; the enemy
        /// level then rises for the section after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateNextSection()
        {
            // The enemy level is raised after GenerateSection, so the increase applies to the
            // section after this one.
            if (ShouldGenerateBossSection())
            {
                PrepareBossSectionParameters();
                GenerateSection();
                AdjustDifficultyAfterBossSection();
            }
            else
            {
                PrepareGenericSectionParameters();
                GenerateSection();
                AdjustDifficultyAfterGenericSection();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdjustDifficultyAfterGenericSection()
        {
            EnemyLevel += _configuration!.EnemyLevelIncreasePerSection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdjustDifficultyAfterBossSection()
        {
            EnemyLevel += _configuration!.EnemyLevelIncreaseAfterBoss;
        }

        /// <summary>
        /// The index of the configuration's solar system the next chapter is played in; -1 without
        /// any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GenerateSystemIndex()
        {
            int count = _configuration!.SolarSystems?.Count ?? 0;
            // Next(count) returns 0 to count-1. Returning -1 makes CurrentSolarSystem null.
            return count > 0 ? _random.Next(count) : -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShouldGenerateBossSection()
        {
            int mainCount = _configuration!.MainObjectiveDefinitions?.Count ?? 0;
            // No boss section is generated when no main objectives are configured. For a system
            // without an entry, GetOptionsForSolarSystem returns a default struct whose null
            // BossOptions fails the pattern.
            return mainCount > 0
                && _usedMainObjectives.Count >= mainCount
                && _configuration.SolarSystemBosses.GetOptionsForSolarSystem(CurrentSolarSystem).BossOptions is { Count: > 0 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareGenericSectionParameters()
        {
            int mainCount = _configuration!.MainObjectiveDefinitions?.Count ?? 0;
            // All main objectives being used gets here in two ways. If the system has no boss,
            // main objectives start over and may repeat. On the boss path the list is not read,
            // and GenerateSection resets the chapter afterwards anyway.
            if (mainCount > 0 && _usedMainObjectives.Count >= mainCount)
            {
                _usedMainObjectives = new List<ObjectiveDataRef>();
            }
            // SectionIndex is the current count, which becomes the new section's index once it is
            // added. GenerateSection copies the two lists before changing them. The side count is
            // drawn from _random here, before generation starts.
            _sectionParameters = new QuestSectionGenerationParameters
            {
                QuestAsset = Asset!,
                Configuration = _configuration,
                Random = _random,
                SectionIndex = _sections.Count,
                NextSectorId = _nextSectorId,
                EnemyLevel = EnemyLevel,
                SideObjectiveCount = PickNextSideObjectiveCount(),
                SolarSystem = CurrentSolarSystem,
                IncludeInterdiction = Asset != null && Asset.AllowsInterdiction && _configuration.InterdictionObjectiveDefinition != null,
                UsedMainObjectiveDefinitions = _usedMainObjectives,
                UsedSectors = _usedSectors
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareBossSectionParameters()
        {
            PrepareGenericSectionParameters();
            // The side count drawn during generic preparation is discarded, but its random draw
            // has already been consumed. The chosen boss config supplies both the objective and
            // its sector.
            _sectionParameters.IsBossSection = true;
            _sectionParameters.SideObjectiveCount = 0;
            _sectionParameters.BossObjective = _configuration!.SolarSystemBosses
                .GetOptionsForSolarSystem(CurrentSolarSystem).GetRandomBossObjective(_random);
        }

        /// <summary>
        /// Generates a section from the prepared parameters and adds its sectors and objectives
        /// to the quest's; a boss section ends its chapter, which moves to another solar system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateSection()
        {
            // The results replace the quest's running state: used main objectives, used sectors
            // and the next free sector id.
            var results = EndlessQuestUtils.GenerateSection(_sectionParameters);
            _sections.Add(results.Section);
            _usedMainObjectives = results.UsedMainObjectiveDefinitions;
            _usedSectors = results.UsedSectors;
            _nextSectorId = results.NextSectorId;
            // A boss section ends the chapter. Main objectives are freed and a new system is
            // drawn, which can be the same one again.
            if (results.IncrementChapter)
            {
                _usedMainObjectives = new List<ObjectiveDataRef>();
                _systemIndex = GenerateSystemIndex();
            }

            // Sectors are appended in id order, interdiction sector included.
            sectorSequence.AddRange(results.Section.AllAvailableSectors!);
            foreach (var objective in results.Section.Objectives)
            {
                objectivesLibrary.AddObjective(objective);
            }
        }

        /// <summary>
        /// The players leave the current section for the next, whose first sector they enter, and
        /// a new section is generated ahead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndCurrentSection()
        {
            var ended = CurrentSection;
            if (ended == null)
            {
                return;
            }
            ended.Exited = true;
            // A boss counts as defeated when any objective of the section is a configured boss
            // objective. This is counted on leaving, whatever state the objective is in.
            if (ended.Objectives.Exists(o => IsBossObjective(o.Asset)))
            {
                _bossesDefeated++;
            }
            Difficulty++;
            _currentSectionIndex++;
            // Only one section is generated ahead, so after the index moves the next slot is
            // normally empty and a new section is generated here.
            if (NextSection == null)
            {
                GenerateNextSection();
            }
            // The players are placed in the new current section's first objective sector.
            currentSector = CurrentSection!.ObjectiveSectors![0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Mission? GetMission(int missionId)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mission? GetMission(int missionId, bool tryFutureLoadSection)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSector? GetSector(int id, bool includeNextSection = true)
        {
            // The search starts at section 0, including sections already left, and stops at the
            // current section or the one after it. Later generated sections are not searched.
            // Example: current index 2 with includeNextSection searches sections 0 to 3.
            int last = includeNextSection ? _currentSectionIndex + 1 : _currentSectionIndex;
            for (int i = 0; i <= last && i < _sections.Count; i++)
            {
                var sector = _sections[i].GetSector(id);
                if (sector != null)
                {
                    return sector;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSection? GetSectorSection(int id)
        {
            // Searches every generated section; the first one holding the id wins, and the result
            // is null when none does.
            return _sections.Find(section => section.HasSector(id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUntilSectorIsInNextSection(int sectorIndex)
        {
            // Sector ids grow section by section, so this ends sections until the id is no greater
            // than the next section's largest id. Each step normally generates another section.
            // Example: current ids 0–2 and next 3–5; a request for 7 makes 3–5 current and stops
            // once the new next section reaches 7.
            while (NextSection != null && sectorIndex > NextSection.AllAvailableSectorIds!.Max())
            {
                EndCurrentSection();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUntilSectorIsInLocalSection(int sectorIndex)
        {
            // Same loop, but it stops once the id fits in the current section, so that section
            // becomes current.
            while (CurrentSection != null && sectorIndex > CurrentSection.AllAvailableSectorIds!.Max())
            {
                EndCurrentSection();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GameSessionSector? RequestSector(int id, bool includeNextSection)
        {
            // This override declares no default for includeNextSection. Calls through a Quest
            // reference use the base default of false, while calls through an EndlessQuest
            // reference must pass the value.
            return GetSector(id, includeNextSection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBossesDefeatedCount()
        {
            return _bossesDefeated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBossObjective(ObjectiveData? objective)
        {
            if (objective == null)
            {
                return false;
            }
            // Compares the resolved ObjectiveData against the boss options of every configured
            // system, not only the current one.
            foreach (var system in _configuration!.SolarSystemBosses.SolarSystemConfig ?? new List<SolarSystemBossOptions>())
            {
                foreach (var boss in system.BossOptions ?? new List<BossObjectiveConfig>())
                {
                    if (boss.Objective != null && boss.Objective.TryGetData(out var data) && data == objective)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The objective sectors of the sections the players have left, each completed, failed
        /// (abandoned) or with nothing done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PreservedQuest.CompletedSector> GetCompletedSectorsStatus()
        {
            var completed = new List<PreservedQuest.CompletedSector>();
            // Only sections before _currentSectionIndex count. Each objective in them, whether
            // main, boss or side, gives one entry keyed by its primary sector. The interdiction
            // sector is not among a section's objectives, so it is not listed.
            for (int i = 0; i < _currentSectionIndex && i < _sections.Count; i++)
            {
                foreach (var objective in _sections[i].Objectives)
                {
                    completed.Add(new PreservedQuest.CompletedSector
                    {
                        SectorId = objective.primarySector.SectorIndex,
                        Status = objective.State == ObjectiveState.Completed ? SectorCompletionStatus.Completed
                            : objective.State == ObjectiveState.Abandoned ? SectorCompletionStatus.Failed
                            : SectorCompletionStatus.NothingToDo
                    });
                }
            }
            return completed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PreservedQuest GetProgress()
        {
            // Adds the endless flag and the per-sector history on top of the base progress.
            var progress = base.GetProgress()!;
            progress.Endless = true;
            progress.CompletedSectors = GetCompletedSectorsStatus();
            return progress;
        }

        /// <summary>
        /// Null when there are no systems (index -1); boss lookups then compare entries against
        /// null.
        /// </summary>
        private Code.Gameplay.SolarSystem CurrentSolarSystem =>
            _systemIndex >= 0 ? _configuration!.SolarSystems![_systemIndex] : null!;
    }
    
    /// <summary>
    /// Stateless helpers for building sections and objectives. Every random choice comes from the
    /// Random carried in the parameters.
    /// </summary>
    public class EndlessQuestUtils
    {
        /// <summary>
        /// One section: the boss objective in its sector, or a main objective not used yet this
        /// chapter, then the side objectives, each in its own sector with its difficulty's enemy
        /// level, and the interdiction sector when asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuestSectionGenerationResults GenerateSection(QuestSectionGenerationParameters parameters)
        {
            var config = parameters.Configuration;
            var random = parameters.Random;
            // Copies keep the quest's lists unchanged during generation. The UsedSectors copy
            // replaces parameters.UsedSectors and grows as objectives are placed.
            var usedMain = new List<ObjectiveDataRef>(parameters.UsedMainObjectiveDefinitions ?? new List<ObjectiveDataRef>());
            parameters.UsedSectors = new List<Code.Gameplay.Sector>(parameters.UsedSectors ?? new List<Code.Gameplay.Sector>());
            var section = new GameSessionSection
            {
                SectionIndex = parameters.SectionIndex,
                SolarSystem = parameters.SolarSystem,
                ObjectiveSectors = new List<GameSessionSector>(),
                AdditionalSectors = new List<GameSessionSector>()
            };

            var definitions = new List<(ObjectiveDataRef? definition, Code.Gameplay.Sector? sector)>();
            if (parameters.IsBossSection)
            {
                // The boss objective uses the sector fixed in its config instead of a drawn one.
                definitions.Add((parameters.BossObjective.Objective, parameters.BossObjective.Sector));
            }
            else
            {
                // Unused main objectives are drawn uniformly. When every one has been used, main
                // is null, yet an entry is still added, giving an objective sector whose objective
                // asset is null.
                var unused = (config.MainObjectiveDefinitions ?? new List<ObjectiveDataRef>()).FindAll(d => !usedMain.Contains(d));
                var main = unused.Count > 0 ? unused[random.Next(unused.Count)] : null;
                if (main != null)
                {
                    usedMain.Add(main);
                }
                definitions.Add((main, null));
            }
            var sides = config.SideObjectiveDefinitions ?? new List<ObjectiveDataRef>();
            // Side objectives are drawn with replacement, so one can appear several times. With no
            // side definitions, none are added whatever the count.
            for (int i = 0; i < parameters.SideObjectiveCount && sides.Count > 0; i++)
            {
                definitions.Add((sides[random.Next(sides.Count)], null));
            }

            // One difficulty per objective. DifficultyLevelModifier maps it to a level offset,
            // which is 0 when the map is null or lacks the key. Example: enemy level 7 with Hard
            // mapped to +2 gives that objective level 9.
            var difficulties = GetDifficultySequence(definitions.Count, random);
            for (int i = 0; i < definitions.Count; i++)
            {
                int levelChange = 0;
                config.DifficultyLevelModifier?.TryGetValue(difficulties[i], out levelChange);
                // Sector ids are handed out in list order, so the main or boss objective gets a
                // lower id than the side objectives and the interdiction sector.
                var result = GenerateObjective(new QuestObjectiveGenerationParameters
                {
                    QuestAsset = parameters.QuestAsset,
                    Definition = definitions[i].definition!,
                    Sector = definitions[i].sector!,
                    Random = random,
                    SectorId = parameters.NextSectorId++,
                    EnemyLevel = parameters.EnemyLevel + levelChange,
                    UsedSectors = parameters.UsedSectors
                });
                // ObjectiveSectors keeps the main-first order that callers read through [0].
                section.ObjectiveSectors.Add(result.Objective.primarySector);
                section.Objectives.Add(result.Objective);
                // Recording the used sector immediately makes later objectives in this loop draw a
                // different one while unused sectors remain.
                parameters.UsedSectors.AddRange(result.UsedSectors);
            }

            if (parameters.IncludeInterdiction)
            {
                // The interdiction sector comes last and takes the section's highest id. It is
                // passed by ref so its id increment and sector use carry into the results.
                section.InterdictionSector = GenerateInterdictionSector(ref parameters);
            }
            // Filled after the interdiction sector is set, so it includes that sector.
            section.sectors = section.AllAvailableSectors!;

            // IncrementChapter is true exactly for boss sections.
            return new QuestSectionGenerationResults
            {
                Section = section,
                UsedMainObjectiveDefinitions = usedMain,
                UsedSectors = parameters.UsedSectors,
                IncrementChapter = parameters.IsBossSection,
                NextSectorId = parameters.NextSectorId
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<DifficultyModifier> GetDifficultySequence(int objectiveCount, Random randomSeed)
        {       
            // Each objective has a 1 in 3 chance of each level; an objectiveCount of 0 gives an
            // empty list.
            var levels = new[] { DifficultyModifier.Normal, DifficultyModifier.Hard, DifficultyModifier.Insane };
            var sequence = new List<DifficultyModifier>();
            for (int i = 0; i < objectiveCount; i++)
            {
                sequence.Add(levels[randomSeed.Next(levels.Length)]);
            }
            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameSessionSector? GenerateInterdictionSector(ref QuestSectionGenerationParameters parameters)
        {
            // The interdiction objective has no fixed sector, so it draws from the quest's sector
            // assets. It uses the section's base enemy level without a difficulty offset, and only
            // its sector is kept.
            var result = GenerateObjective(new QuestObjectiveGenerationParameters
            {
                QuestAsset = parameters.QuestAsset,
                Definition = parameters.Configuration.InterdictionObjectiveDefinition!,
                Random = parameters.Random,
                SectorId = parameters.NextSectorId++,
                EnemyLevel = parameters.EnemyLevel,
                UsedSectors = parameters.UsedSectors
            });
            parameters.UsedSectors.AddRange(result.UsedSectors);
            return result.Objective.primarySector;
        }

        /// <summary>
        /// The objective in its sector: the sector given, else one of the quest's sector assets
        /// drawn from those not used yet (from all once every one is used), at the enemy level given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuestObjectiveGenerationResults GenerateObjective(QuestObjectiveGenerationParameters parameters)
        {
            // A fixed sector, as a boss has, skips the draw. Otherwise every sector reference is
            // loaded synchronously, and null references or non-Sector assets are left out.
            var definition = parameters.Sector;
            if (definition == null)
            {
                var candidates = new List<Code.Gameplay.Sector>();
                foreach (var sectorRef in parameters.QuestAsset?.SectorAssets ?? new List<ScriptableObjectRef>())
                {
                    if (sectorRef?.LoadAssetBlocking() is Code.Gameplay.Sector sector)
                    {
                        candidates.Add(sector);
                    }
                }
                var unused = candidates.FindAll(sector => parameters.UsedSectors == null || !parameters.UsedSectors.Contains(sector));
                // Once every candidate is used, the full list becomes the pool again. Example:
                // with A, B and C where A and B are used, C is drawn; with all three used, any of
                // them can be.
                var pool = unused.Count > 0 ? unused : candidates;
                if (pool.Count == 0)
                {
                    throw new Exception("No valid sector assets were found for an endless quest objective!");
                }
                definition = pool[parameters.Random.Next(pool.Count)];
            }

            var sessionSector = new GameSessionSector(definition.name, parameters.SectorId, definition);
            // Min and max are the same value, fixing the NPC level for the sector.
            sessionSector.LevelSettings.NpcLevelMin = parameters.EnemyLevel;
            sessionSector.LevelSettings.NpcLevelMax = parameters.EnemyLevel;
            // data stays null when the definition is null or does not resolve.
            ObjectiveData? data = null;
            parameters.Definition?.TryGetData(out data);
            var objective = new Objective
            {
                Asset = data,
                primarySector = sessionSector,
                ObjectiveSectors = new List<GameSessionSector> { sessionSector, sessionSector },
                Classifiers = new List<Classifier>(),
                ObjectiveMissions = new List<Mission>()
            };
            // Only the one sector asset used here is reported; the caller adds it to its running
            // list.
            return new QuestObjectiveGenerationResults
            {
                Objective = objective,
                UsedSectors = new List<Code.Gameplay.Sector> { definition }
            };
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CalculateDropValue(GameSessionSectorDifficulty difficulty)
        {
            return default;
        }
    }

    public partial class GameSessionSection
    {
        public GameSessionSector? InterdictionSector;
        public List<GameSessionSector>? ObjectiveSectors;
        public List<GameSessionSector>? AdditionalSectors;
        public int SectionIndex;
        public Code.Gameplay.SolarSystem SolarSystem;

        /// <summary>
        /// Derived from AllAvailableSectors, so ascending; the LoadUntil methods read its Max.
        /// </summary>
        public List<int>? AllAvailableSectorIds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => AllAvailableSectors!.ConvertAll(sector => sector.SectorIndex);
        }
        
        /// <summary>
        /// The objective sectors, the additional sectors and the interdiction sector, in id order.
        /// </summary>
        public List<GameSessionSector>? AllAvailableSectors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new list is built and sorted on every read, so changes to it do not reach the
                // section.
                var all = new List<GameSessionSector>();
                all.AddRange(ObjectiveSectors ?? new List<GameSessionSector>());
                all.AddRange(AdditionalSectors ?? new List<GameSessionSector>());
                if (InterdictionSector != null)
                {
                    all.Add(InterdictionSector);
                }
                all.Sort((a, b) => a.SectorIndex.CompareTo(b.SectorIndex));
                return all;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasSector(int id)
        {
            return GetSector(id) != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSector? GetSector(int id)
        {
            return AllAvailableSectors!.Find(sector => sector.SectorIndex == id);
        }
    }

    [Serializable]
    public struct BossConfig 
    {
        public List<SolarSystemBossOptions>? SolarSystemConfig;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public readonly SolarSystemBossOptions GetOptionsForSolarSystem(Code.Gameplay.SolarSystem ss)
        {
            // Returns the first entry whose SolarSystem equals ss. With no match, it returns a
            // default struct whose SolarSystem and BossOptions are null.
            foreach (var options in SolarSystemConfig ?? new List<SolarSystemBossOptions>())
            {
                if (options.SolarSystem == ss)
                {
                    return options;
                }
            }
            return default;
        }
    }

    [Serializable]
    public struct SolarSystemBossOptions
    {
        public Code.Gameplay.SolarSystem SolarSystem;

        public List<BossObjectiveConfig>? BossOptions;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BossObjectiveConfig GetRandomBossObjective(Random rnd)
        {
            // Uniform pick among the options; with none, a default BossObjectiveConfig is
            // returned.
            return BossOptions is { Count: > 0 } ? BossOptions[rnd.Next(BossOptions.Count)] : default;
        }
    }
    
    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/EndlessQuest", order = 52)]
    public partial class EndlessQuestConfiguration : ScriptableObject, ISelfReferencingResourceAsset
    {
        [SerializeField]
        public GUIDUnion assetGuid;

        public EndlessChapterDropData? EndlessChapterDropData;
        
        public List<ObjectiveDataRef>? MainObjectiveDefinitions;
        
        public List<ObjectiveDataRef>? SideObjectiveDefinitions;
        
        [ObjectiveRef]
        public ObjectiveDataRef? InterdictionObjectiveDefinition;

        /// <summary>
        /// Pool each chapter's system is drawn from; null or empty makes the system index -1.
        /// </summary>
        public List<Code.Gameplay.SolarSystem>? SolarSystems;

        public int SideObjectiveMaxInterval = 3;

        /// <summary>
        /// The starting level goes into GenerateBaseParameters. The quest adds jitter once, then
        /// the per-section increase or the after-boss increase as each section is generated.
        /// </summary>
        public int StartingEnemyLevel = 4;
        public int EnemyLevelJitter;
        public int EnemyLevelIncreasePerSection = 1;
        public int EnemyLevelIncreaseAfterBoss = 2;
        
        /// <summary>
        /// Level offset per DifficultyModifier, looked up for each objective of a section.
        /// </summary>
        public DifficultyLevelSerializedDictionary? DifficultyLevelModifier;
        public BossConfig SolarSystemBosses;
        
        /// <summary>
        /// As in QuestAsset, ContainerGuid reads and writes assetGuid.
        /// </summary>
        public GUIDUnion ContainerGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => assetGuid;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                assetGuid = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndlessQuestGenerationParameters GenerateBaseParameters()
        {
            // Only the configuration and the enemy level are set; QuestGenerator.Create fills
            // QuestAsset and Seed afterwards.
            return new EndlessQuestGenerationParameters
            {
                Configuration = this,
                EnemyLevel = StartingEnemyLevel
            };
        }
    }



    public static class QuestGenerator
    {
        /// <summary>
        /// Survivor and endless types have their own builders; every other type goes to the
        /// standard generator. An endless asset without a configuration throws before any quest is
        /// built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quest? Create(QuestAsset questAsset, int seed)
        {
            Quest quest;
            switch (questAsset.QuestType)
            {
                case QuestType.Survivor:
                    quest = SurvivorQuestGenerator.Create(questAsset, seed);
                    break;
                case QuestType.Endless:
                    var parameters = (questAsset.EndlessQuestConfiguration
                        ?? throw new Exception($"Endless quest {questAsset.name} has no EndlessQuestConfiguration!")).GenerateBaseParameters();
                    parameters.QuestAsset = questAsset;
                    parameters.Seed = seed;
                    quest = new EndlessQuest(parameters);
                    break;
                default:
                    quest = StandardQuestGenerator.CreateStandardQuest(questAsset, seed);
                    break;
            }

            // These are set after construction on every path, replacing whatever the type-specific
            // builder set.
            quest.Asset = questAsset;
            quest.AssetName = questAsset.name;
            quest.QuestType = questAsset.QuestType;
            quest.Seed = seed;
            return quest;
        }
    }

}
