/*
 * Searches the ObjectiveData definitions from DatabaseLogicLoader for those tied to a given
 * classifier or mission. Each finder is a lazy iterator: nothing runs until enumeration, each
 * definition is instantiated again on every pass, and null results are skipped. Both classifier
 * finders apply the same filter, static Equals between the objective's classifier and the
 * argument. The mission finder matches by guid, checking the orReferences array when it has
 * entries and the single mission field otherwise.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using Debug = SYSALIN.Debug;

namespace SYSALIN.Client.Quests
{
    /// <summary>
    /// Helper class for handling Mission references within Objectives.
    /// </summary>
    public static class ObjectiveReferences
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<ObjectiveData> FindObjectivesActivatingClassifier(
            ClassifierData classifierData)
        {
            var objectiveDefinitions = DatabaseLogicLoader
                .GetScriptableObjectsByType<ObjectiveData>();

            foreach (var entry in objectiveDefinitions)
            {
                var objectiveData =
                    entry.CreateScriptableObjectInstance<ObjectiveData>();
                if (objectiveData == null) continue;

                // Static object.Equals tolerates nulls, so a null classifierData matches
                // objectives whose classifier is also null.
                if (!Equals(objectiveData.classifier, classifierData)) continue;

                yield return objectiveData;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<ObjectiveData> FindObjectivesUsingClassifier(
            ClassifierData classifierData)
        {
            var objectiveDefinitions = DatabaseLogicLoader
                .GetScriptableObjectsByType<ObjectiveData>();

            foreach (var objectiveDefinition in objectiveDefinitions)
            {
                var objectiveData = objectiveDefinition
                    .CreateScriptableObjectInstance<ObjectiveData>();
                if (objectiveData == null) continue;

                if (!Equals(objectiveData.classifier, classifierData)) continue;

                yield return objectiveData;
            }
        }

        /// <summary>
        /// Finds all ObjectiveData that has a reference to mission.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<ObjectiveData> FindObjectivesUsingMission(
            MissionData missionData)
        {
            var objectiveDefinitions = DatabaseLogicLoader
                .GetScriptableObjectsByType<ObjectiveData>();

            // As an iterator, this warning is logged when enumeration starts, not at the call, and
            // the sequence is then empty.
            if (missionData == null)
            {
                Debug.LogWarning("FindObjectiveUsingMission called with null missionData");
                yield break;
            }

            foreach (var entry in objectiveDefinitions)
            {
                var objectiveData =
                    entry.CreateScriptableObjectInstance<ObjectiveData>();
                if (objectiveData == null) continue;

                // With or-references present, any one resolving to the target guid is enough, and
                // the single mission field is not checked.
                if (objectiveData.orReferences is { Length: > 0 })
                {
                    bool matchingReference = false;
                    foreach (var reference in objectiveData.orReferences)
                    {
                        // References resolve against the target mission's contentPath; one that
                        // fails is skipped and the search moves on.
                        if (!reference.mission.TryGetOrCreateScriptableObjectInstance(out MissionData orReferenceMissionData,
                                missionData.contentPath))
                            continue;

                        // Matching by guid means a separately created MissionData with the same
                        // guid still counts.
                        if (!Equals(orReferenceMissionData.guid, missionData.guid)) continue;

                        matchingReference = true;
                        break;
                    }

                    if (!matchingReference)
                        continue;

                    yield return objectiveData;
                }
                else
                {
                    if (!objectiveData.mission.TryGetOrCreateScriptableObjectInstance(out MissionData orReferenceMissionData,
                            missionData.contentPath))
                        continue;

                    if (!Equals(orReferenceMissionData.guid, missionData.guid)) continue;

                    yield return objectiveData;
                }
            }
        }
    }
}
