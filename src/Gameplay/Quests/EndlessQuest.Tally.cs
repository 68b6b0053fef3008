using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using UnityEngine;

namespace Gameplay.Quests
{
    public partial class EndlessQuest
    {
        /// <summary>
        /// The image the tally screen shows behind an endless run.
        /// </summary>
        public Sprite BackgroundImage;

        /// <summary>
        /// The traits the run added on top of the quest's own.
        /// </summary>
        public List<GUIDUnion> ExtraTraits = new List<GUIDUnion>();

        /// <summary>
        /// How hard the run got (the number of sections cleared).
        /// </summary>
        public int Difficulty;

        /// <summary>
        /// The experience of one tallied objective by difficulty (rows, the last standing for every
        /// higher difficulty) and kind (DIRE_INDEX columns).
        /// </summary>
        public static readonly ExpByDifficulty ENDLESS_EXP_BY_DIFFICULTY = new ExpByDifficulty(new[]
        {
            new[] { 100, 50 },
            new[] { 150, 75 },
            new[] { 200, 100 },
            new[] { 250, 125 },
            new[] { 300, 150 },
        });

        /// <summary>
        /// The run's objectives as the tally lists them, in the order they were met.
        /// </summary>
        public readonly Dictionary<int, ObjectiveCompletion> ObjectivesCompleted = new Dictionary<int, ObjectiveCompletion>();

        /// <summary>
        /// What completes the run's missions, from the quest's general properties
        /// (DefeatAllInstigators over DefeatAllEnemies).
        /// </summary>
        public MissionCompletionType MissionCompletionProperty =>
            GeneralProperties.Any(p => p.Property == GeneralProperty.DefeatAllInstigators) ? MissionCompletionType.DefeatAllInstigators
            : GeneralProperties.Any(p => p.Property == GeneralProperty.DefeatAllEnemies) ? MissionCompletionType.DefeatAllEnemies
            : MissionCompletionType.Completion;

        public bool IsMissingTallyInfo() => ObjectivesCompleted.Count == 0;

        /// <summary>
        /// Tallies the objectives of the sections reached, a section a frame: completed, abandoned
        /// (failed), left behind undone (ignored) or undone in the last section (uncompleted).
        /// </summary>
        public IEnumerator PopulateTallyInfoRoutine()
        {
            ObjectivesCompleted.Clear();
            for (int i = 0; i <= _currentSectionIndex && i < _sections.Count; i++)
            {
                foreach (Objective objective in _sections[i].Objectives)
                {
                    ObjectivesCompleted[ObjectivesCompleted.Count] = new ObjectiveCompletion
                    {
                        CompletionStatus = objective.State == ObjectiveState.Completed ? SectorCompletionStatus.COMPLETED
                            : objective.State == ObjectiveState.Abandoned ? SectorCompletionStatus.FAILED
                            : i < _currentSectionIndex ? SectorCompletionStatus.IGNORED
                            : SectorCompletionStatus.UNCOMPLETED,
                        DisplayInformation = new ObjectiveDisplayInformation { Name = objective.name },
                    };
                }
                yield return null;
            }
        }

        /// <summary>
        /// Writes the tally to the sector, so the sector keeps it after the quest is gone.
        /// </summary>
        public void ApplyTallyInfoToSector(EndlessSector sector)
        {
            sector.ObjectivesCompleted.Clear();
            foreach (var entry in ObjectivesCompleted)
                sector.ObjectivesCompleted[entry.Key] = entry.Value;
        }

        /// <summary>
        /// How one objective of the run ended, and what the tally calls it.
        /// </summary>
        public class ObjectiveCompletion
        {
            public SectorCompletionStatus CompletionStatus;
            public ObjectiveDisplayInformation DisplayInformation = new ObjectiveDisplayInformation();
        }

        public class ObjectiveDisplayInformation
        {
            public string Name;
        }

        /// <summary>
        /// Rows of experience by difficulty; a difficulty past the last row takes the last.
        /// </summary>
        public class ExpByDifficulty
        {
            private readonly int[][] _rows;

            public ExpByDifficulty(int[][] rows)
            {
                _rows = rows;
            }

            public int[] this[int difficulty] => _rows[Math.Max(0, Math.Min(difficulty, _rows.Length - 1))];
        }
    }
}

/// <summary>
/// The columns of the endless experience table: defeat-all-enemies objectives, and the others.
/// </summary>
public static class DIRE_INDEX
{
    public const int ENEMY = 0;
    public const int SIP = 1;
}
