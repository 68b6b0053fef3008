using System;
using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The objective states the scenario actions set, kept apart for each trigger (the environment
    /// id that set them), handed to the objectives, and a notice whenever one changes.
    /// </summary>
    public static class ObjectiveManager
    {
        private static readonly Dictionary<(int, ObjectiveData), ObjectiveState> states = new Dictionary<(int, ObjectiveData), ObjectiveState>();

        /// <summary>
        /// Raised with the environment id, the objective and its new state.
        /// </summary>
        public static event Action<int, ObjectiveData, ObjectiveState> ObjectiveStateChanged;

        public static void SetObjectiveState(int environmentId, ObjectiveData objective, ObjectiveState state, Classifier.ClassifierContext context)
        {
            if (objective == null)
            {
                return;
            }

            var key = (environmentId, objective);
            if (states.TryGetValue(key, out ObjectiveState current) && current == state)
            {
                return;
            }

            states[key] = state;
            // The objectives of the quest in play change through its quest manager, on every
            // client; without one the crew session's running objectives (its own and those met in
            // the world) are set here.
            var questManager = Gameplay.Quests.QuestManager.Instance;
            var questObjectives = questManager != null ? global::GameSession.Instance?.ActiveQuest?.objectivesLibrary.Objectives : null;
            var session = CrewGame.Instance.Session;
            foreach (var running in (questObjectives ?? session.Objectives.Union(session.WorldEncounter.Encounters.Keys)).ToArray())
            {
                if (running.Asset != objective)
                    continue;
                if (questObjectives != null)
                    questManager.SetQuestObjectiveState(running, state);
                else
                    running.SetState(state, false);
            }
            ObjectiveStateChanged?.Invoke(environmentId, objective, state);
        }

        /// <summary>
        /// The state last set for the objective under this environment id; false when none was.
        /// </summary>
        public static bool TryGetObjectiveState(int environmentId, ObjectiveData objective, out ObjectiveState state)
        {
            return states.TryGetValue((environmentId, objective), out state);
        }
    }
}
