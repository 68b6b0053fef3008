using System;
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
    [Serializable]
    public class ObjectiveDefinition
    {
        [FormerlySerializedAs("objectiveData")]
        public ObjectiveData? ObjectiveData;
        /// <summary>
        /// A value of 0 leaves the lower bound unchecked.
        /// </summary>
        [FormerlySerializedAs("minObjectiveNumber"), Tooltip("0=any value")]
        public int MinObjectiveNumber;
        /// <summary>
        /// A value of 0 leaves the upper bound unchecked.
        /// </summary>
        [FormerlySerializedAs("maxObjectiveNumber"), Tooltip("0=any value")]
        public int MaxObjectiveNumber;

        /// <summary>
        /// Intended to test an objective number against the min and max bounds, treating 0 as no
        /// bound; it currently always returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsValid(int objNumber)
        {
            return true;
        }
    }



    /// <summary>
    /// Runtime record of a quest. Fields marked JsonIgnore are rebuilt from the asset and sectors
    /// rather than saved; State, QuestType and AssetName are serialized.
    /// </summary>
    [Serializable]
    public partial class Quest : IScenario
    {
        public string? AssetName;

        public QuestType QuestType;

        public QuestState State;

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
        /// Interdiction counters are runtime only and restart from zero on load.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int InterdictionCounter = 0;
        [Newtonsoft.Json.JsonIgnore]
        public int JumpCounter = 0;
        /// <summary>
        /// Running chance of interdiction on the next jump; it starts from the asset's
        /// StartingInterdictionChance.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public float CurrentInterdictionChance = 0;
        
        protected GameSessionSector? _offWorldSector;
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

        /// <summary>
        /// Returns two flags for the next jump; passing a seed other than 0 makes the roll
        /// repeatable.
        /// </summary>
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
            get => default;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeClassifiers()
        {

        }

        /// <summary>
        /// When includeNextSection is true, sectors in a section generated ahead of time can also
        /// be returned; the result is null when none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GameSessionSector? RequestSector(int id, bool includeNextSection = false)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PreservedQuest? GetProgress()
        {
            return default;
        }
    }

    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/Quest", order = 51)]
    public partial class QuestAsset : ScriptableObject, ISelfReferencingResourceAsset
    {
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

        /// <summary>
        /// When true, only mutators in MutatorWhitelist may be rolled; ForcedMutators are listed
        /// separately.
        /// </summary>
        [BoolToggleButtons("Allow Whitelisted Mutators Only", " Allow All Mutators")]
        public bool UseMutatorWhitelist = false;

        public List<MutatorRef>? MutatorWhitelist;

        public LootTable? LootTable;

        /// <summary>
        /// Used only when the Fabricator has no override of its own.
        /// </summary>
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
        /// Created by default so an asset never starts with a null completion reward.
        /// </summary>
        public RewardConfiguration? CompletionRewards = new RewardConfiguration();
        
        [BoolToggleButtons("True","False")]
        public bool AllowsInterdiction = false;
        
        [SerializeReference]
        public ScenarioCriteria[]? InterdictionCriteria;
        
        /// <summary>
        /// All chances here are fractions from 0 to 1. For example, starting at 0.2 with 0.2 added
        /// per jump and a cap of 0.5, the chance is 0.2, 0.4, then stays at 0.5.
        /// </summary>
        public float StartingInterdictionChance = 0.2f;
        public float InterdictionChanceIncrementPerJump = 0.2f;
        public float InterdictionChanceCap = 0.5f;
        /// <summary>
        /// Chance that an interdiction happens at once rather than by building up through the
        /// per-jump chance.
        /// </summary>
        public float InstantInterdictionChance = 0.1f;
        /// <summary>
        /// Chance the running interdiction value is set to after a reset.
        /// </summary>
        public float InterdictionChanceOnReset = 0.5f;
        
        public RewardConfiguration? Rewards;

        [Serializable]
        public class ShipLoadoutRestriction
        {
            public List<ShipLoadoutDataRef>? Loadouts;
        }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ObjectiveData>? GetAllObjectiveData()
        {
            return default;
        }
    }

    /// <summary>
    /// Quest that keeps generating sections as play goes on, each with objective sectors, possibly
    /// an interdiction sector and sometimes a boss.
    /// </summary>
    public partial class EndlessQuest : Quest
    {
        [Newtonsoft.Json.JsonIgnore]
        public EndlessQuestGenerationContext Context
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [Newtonsoft.Json.JsonIgnore]
        public override bool CanBeInterdicted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public override GameSessionSector InterdictionSector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        /// <summary>
        /// Takes its settings from EndlessQuestConfiguration.GenerateBaseParameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndlessQuest(EndlessQuestGenerationParameters parameters)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateStartingSection()
        {
        }

        /// <summary>
        /// Count of side objectives in the next section, bounded by the configuration's
        /// SideObjectiveMaxInterval.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PickNextSideObjectiveCount()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateNextSection()
        {
        }

        /// <summary>
        /// Enemy level is raised by EnemyLevelIncreasePerSection after an ordinary section, for
        /// example from 4 to 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdjustDifficultyAfterGenericSection()
        {
        }

        /// <summary>
        /// After a boss section the level rises by EnemyLevelIncreaseAfterBoss instead, for example
        /// from 5 to 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdjustDifficultyAfterBossSection()
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GenerateSystemIndex()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShouldGenerateBossSection()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareGenericSectionParameters()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareBossSectionParameters()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateSection()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndCurrentSection()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Mission? GetMission(int missionId)
        {
            return default;
        }

        /// <summary>
        /// When tryFutureLoadSection is true, the lookup may also search sections loaded ahead of
        /// the current one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mission? GetMission(int missionId, bool tryFutureLoadSection)
        {
            return default;
        }

        /// <summary>
        /// Unlike the base RequestSector, this searches the next section by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSector? GetSector(int id, bool includeNextSection = true)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSection? GetSectorSection(int id)
        {
            return default;
        }

        /// <summary>
        /// Generates sections until the sector index falls inside the next section, so the lookup
        /// can find it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUntilSectorIsInNextSection(int sectorIndex)
        {
            
        }

        /// <summary>
        /// Generates sections until the sector index falls inside the current local section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUntilSectorIsInLocalSection(int sectorIndex)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GameSessionSector? RequestSector(int id, bool includeNextSection)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBossesDefeatedCount()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBossObjective(ObjectiveData? objective)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PreservedQuest.CompletedSector> GetCompletedSectorsStatus()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PreservedQuest GetProgress()
        {
            return default;
        }
    }
    
    public class EndlessQuestUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuestSectionGenerationResults GenerateSection(QuestSectionGenerationParameters parameters)
        {
            return default;
        }

        /// <summary>
        /// Builds one difficulty modifier per objective from the shared Random, so the same seed
        /// gives the same sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<DifficultyModifier> GetDifficultySequence(int objectiveCount, Random randomSeed)
        {       
            return default;
        }

        /// <summary>
        /// Takes the parameters by ref, so changes made while building the interdiction sector
        /// carry into later generation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameSessionSector? GenerateInterdictionSector(ref QuestSectionGenerationParameters parameters)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuestObjectiveGenerationResults GenerateObjective(QuestObjectiveGenerationParameters parameters)
        {
            return default;
        }
        
        /// <summary>
        /// Turns a sector's difficulty into the drop value used for that sector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CalculateDropValue(GameSessionSectorDifficulty difficulty)
        {
            return default;
        }
    }

    /// <summary>
    /// One generated block of an endless run: objective sectors, additional sectors and an optional
    /// interdiction sector in one solar system.
    /// </summary>
    public partial class GameSessionSection
    {
        public GameSessionSector? InterdictionSector;
        public List<GameSessionSector>? ObjectiveSectors;
        public List<GameSessionSector>? AdditionalSectors;
        public int SectionIndex;
        public Code.Gameplay.SolarSystem SolarSystem;

        public List<int>? AllAvailableSectorIds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }
        
        public List<GameSessionSector>? AllAvailableSectors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasSector(int id)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameSessionSector? GetSector(int id)
        {
            return default;
        }
    }

    [Serializable]
    public struct BossConfig 
    {
        public List<SolarSystemBossOptions>? SolarSystemConfig;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public readonly SolarSystemBossOptions GetOptionsForSolarSystem(Code.Gameplay.SolarSystem ss)
        {
            return default;
        }
    }

    [Serializable]
    public struct SolarSystemBossOptions
    {
        public Code.Gameplay.SolarSystem SolarSystem;

        public List<BossObjectiveConfig>? BossOptions;

        /// <summary>
        /// Draws from the shared Random, so the boss pick depends on the quest seed and the order
        /// of earlier draws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BossObjectiveConfig GetRandomBossObjective(Random rnd)
        {

            return default;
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

        public List<Code.Gameplay.SolarSystem>? SolarSystems;

        /// <summary>
        /// Upper bound used when choosing how many side objectives a section gets.
        /// </summary>
        public int SideObjectiveMaxInterval = 3;

        /// <summary>
        /// Enemy level of the first section; EnemyLevelJitter sets the random spread around it.
        /// </summary>
        public int StartingEnemyLevel = 4;
        public int EnemyLevelJitter;
        public int EnemyLevelIncreasePerSection = 1;
        public int EnemyLevelIncreaseAfterBoss = 2;
        
        public DifficultyLevelSerializedDictionary? DifficultyLevelModifier;
        public BossConfig SolarSystemBosses;
        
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
            return default;
        }
    }



    /// <summary>
    /// Builds a runtime Quest from an asset; the same asset and seed produce the same generated
    /// quest.
    /// </summary>
    public static class QuestGenerator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quest? Create(QuestAsset questAsset, int seed)
        {
            return default;
        }
    }

}
