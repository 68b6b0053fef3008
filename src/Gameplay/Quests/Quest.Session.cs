using System;
using System.Collections.Generic;
using Gameplay.MissionDifficulty;
using Gameplay.Mutators;
using Newtonsoft.Json;
using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// The quest's part in a session's life: its seed and difficulty, its mutators, loading and
    /// starting, and the data kept when the session is preserved.
    /// </summary>
    public partial class Quest
    {
        /// <summary>
        /// The mutators the quest runs the session with.
        /// </summary>
        [JsonIgnore]
        [NonSerialized]
        public List<Mutator> Mutators = new List<Mutator>();

        [JsonIgnore]
        [NonSerialized]
        public DifficultyState DifficultyState;

        [JsonIgnore]
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// The id of the quest's asset; unassigned without one.
        /// </summary>
        [JsonIgnore]
        public GUIDUnion assetGuid => Asset != null ? Asset.assetGuid : default;

        [JsonIgnore]
        public bool IsStarted { get; private set; }

        /// <summary>
        /// Whether the quest is running, as markers show it.
        /// </summary>
        [JsonIgnore]
        [NonSerialized]
        public readonly QuestStatus Status = new QuestStatus();

        /// <summary>
        /// Adds the quest's mutators to the list given.
        /// </summary>
        public void GetMutators(List<Mutator> mutators)
        {
            mutators.AddRange(Mutators);
        }

        public void GenerateSeed(uint seed)
        {
            _seed = unchecked((int)seed);
        }

        public void SetDifficultyState(DifficultyState difficultyState)
        {
            DifficultyState = difficultyState;
        }

        /// <summary>
        /// Takes back the seed of a preserved quest.
        /// </summary>
        public void Restore(PreservedQuest preservedQuest)
        {
            if (preservedQuest == null)
            {
                return;
            }

            _seed = preservedQuest.Seed;
        }

        /// <summary>
        /// Takes up the quest's classifiers and the mutators its asset forces on the run.
        /// </summary>
        public void Load()
        {
            InitializeClassifiers();
            Mutators.Clear();
            foreach (MutatorRef mutatorRef in Asset?.ForcedMutators ?? new List<MutatorRef>())
            {
                Mutator mutator = mutatorRef?.Asset;
                if (mutator != null)
                {
                    Mutators.Add(mutator);
                }
            }
            IsLoaded = true;
        }

        public void Start()
        {
            IsStarted = true;
            Status.SetInactive(false);
            foreach (var classifier in GetClassifiers())
            {
                classifier.StartSubscriptions();
            }
        }

        /// <summary>
        /// The seed and the sector the quest is in, to be restored later.
        /// </summary>
        public PreservedQuest GetPreservableData()
        {
            return new PreservedQuest
            {
                Seed = _seed,
                CompletedSectors = new List<PreservedQuest.CompletedSector>(),
                CurrentSector = StartSector?.SectorIndex ?? 0
            };
        }
    }
}
