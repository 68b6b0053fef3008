using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using Gameplay.Quests;
using UnityEngine;

/// <summary>
/// Utilities for finding and manipulating ScriptableObject assets related to Scenario Editor.
/// Requires Odin Inspector
/// </summary>
public static partial class ScenarioAssetUtils
{
    public static List<MissionData> missions;
    public static List<QuestAsset> questAssets;
    public static List<ClassifierData> classifierDatas;
    public static List<RandomEncounter> randomEncounters;

    public static bool requiresRefresh = true;
    public static readonly HashSet<ClassifierData> classifierCache = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ScenarioAssetUtils()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.projectChanged += OnAssetsChanged;
#endif
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnAssetsChanged()
    {
        requiresRefresh = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RefreshAssets()
    {
        classifierDatas = FindAssets<ClassifierData>();
        questAssets = FindAssets<QuestAsset>();
        missions = FindAssets<MissionData>();
        randomEncounters = FindAssets<RandomEncounter>();

        classifierCache.Clear();

        foreach (ClassifierData classifierData in classifierDatas)
        {
            classifierCache.Add(classifierData);

            if (classifierData.SubClassifiers == null) continue;

            foreach (var subClassifier in classifierData.SubClassifiers)
            {
                if (subClassifier == null) continue;
                classifierCache.Add(subClassifier);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<QuestAsset> FindQuestsUsingClassifier(ClassifierData classifierData)
    {
        foreach (var quest in questAssets)
        {
            if (quest.Classifier == classifierData)
            {
                yield return quest;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<QuestAsset> FindQuestsUsingMission(MissionData missionData)
    {
        foreach (QuestAsset quest in questAssets)
        {
            if (quest.Mission == missionData)
            {
                yield return quest;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<QuestAsset> FindQuestsUsingObjective(ObjectiveData objectiveData)
    {
        foreach (QuestAsset quest in questAssets)
        {
            if (quest.Mission == null) continue;

            foreach (var potentialObjectiveData in quest.Mission.ObjectiveData)
            {
                if (potentialObjectiveData == objectiveData)
                {
                    yield return quest;
                    break;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<ClassifierData> FindClassifiersTogglingClassifier(ClassifierData classifierData, SetClassifierStatus.ClassifierStatus observedStatus)
    {
        List<ClassifierData> result = new List<ClassifierData>(16);

        for (int i = 0; i < classifierDatas.Count; i++)
        {
            var anotherClassifierData = classifierDatas[i];

            // ignore self references
            if (anotherClassifierData == classifierData) continue;

            if (anotherClassifierData.FixedActionSetEffects == null) continue;

            bool togglesClassifier = false;

            for (int j = 0; j < anotherClassifierData.FixedActionSetEffects.Length; j++)
            {
                var actionSet = anotherClassifierData.FixedActionSetEffects[j];

                if (actionSet.Actions == null) continue;

                for (int k = 0; k < actionSet.Actions.Length; k++)
                {
                    var action = actionSet.Actions[k];

                    bool observesClassifier = action is SetClassifierStatus {Classifier: {AssetTarget: {} state}, ClassifierAction: var classifierAction} && state == classifierData && classifierAction == observedStatus;

                    if (observesClassifier)
                    {
                        result.Add(anotherClassifierData);
                        togglesClassifier = true;
                        break;
                    }
                }

                if (togglesClassifier) break;
            }
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<ClassifierData> FindClassifiersReferencingClassifier(ClassifierData classifierData)
    {
        List<ClassifierData> result = new List<ClassifierData>(16);

        for (int i = 0; i < classifierDatas.Count; i++)
        {
            var anotherClassifierData = classifierDatas[i];

            // ignore self references directly under this classifier
            if (anotherClassifierData == classifierData) continue;

            bool referencesClassifierInAction = false;

            if (anotherClassifierData.FixedActionSetEffects != null)
            {
                for (int j = 0; j < anotherClassifierData.FixedActionSetEffects.Length; j++)
                {
                    var actionSet = anotherClassifierData.FixedActionSetEffects[j];

                    if (actionSet.Actions == null) continue;

                    for (int k = 0; k < actionSet.Actions.Length; k++)
                    {
                        var action = actionSet.Actions[k];

                        if (action is SetClassifierStatus {Classifier: {AssetTarget: {} state}} && state == classifierData)
                        {
                            referencesClassifierInAction = true;
                            break;
                        }
                    }

                    if (referencesClassifierInAction) break;
                }
            }

            // also, examine the quests that use the classifierdata
            bool referencesClassifierInQuest = false;

            for (int j = 0; j < questAssets.Count; j++)
            {
                var quest = questAssets[j];

                if (quest.Mission == null) continue;

                if (quest.Classifier != anotherClassifierData) continue;

                var mission = quest.Mission;

                var objectives = mission.ObjectiveData;

                for (int k = 0; k < objectives.Count; k++)
                {
                    var objective = objectives[k];

                    if (objective.RequiredClassifiers == null) continue;

                    for (int l = 0; l < objective.RequiredClassifiers.Length; l++)
                    {
                        var requiredClassifier = objective.RequiredClassifiers[l];

                        foreach (var potentialClassifierData in EnumerateClassifierRequirement(requiredClassifier))
                        {
                            if (potentialClassifierData == classifierData)
                            {
                                referencesClassifierInQuest = true;
                                break;
                            }
                        }

                        if (referencesClassifierInQuest) break;
                    }

                    if (referencesClassifierInQuest) break;
                }

                if (referencesClassifierInQuest) break;
            }

            if (referencesClassifierInAction || referencesClassifierInQuest)
            {
                result.Add(anotherClassifierData);
            }
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<ClassifierData> FindClassifiersReferencingMission(MissionData missionData)
    {
        List<ClassifierData> result = new List<ClassifierData>(16);

        for (int i = 0; i < classifierDatas.Count; i++)
        {
            var anotherClassifierData = classifierDatas[i];

            // check the quests that reference the classifier
            bool referencesMissionInQuest = false;

            for (int j = 0; j < questAssets.Count; j++)
            {
                var quest = questAssets[j];

                if (quest.Mission == null) continue;

                if (quest.Classifier != anotherClassifierData) continue;

                var objectives = quest.Mission.ObjectiveData;

                for (int k = 0; k < objectives.Count; k++)
                {
                    var objective = objectives[k];

                    if (objective.RequiredClassifiers == null) continue;

                    for (int l = 0; l < objective.RequiredClassifiers.Length; l++)
                    {
                        var requiredClassifier = objective.RequiredClassifiers[l];

                        foreach (var (potentialMissionData, _) in EnumerateMissionRequirement(requiredClassifier))
                        {
                            if (potentialMissionData == missionData)
                            {
                                referencesMissionInQuest = true;
                                break;
                            }
                        }

                        if (referencesMissionInQuest) break;
                    }

                    if (referencesMissionInQuest) break;
                }

                if (referencesMissionInQuest) break;
            }

            if (referencesMissionInQuest)
            {
                result.Add(anotherClassifierData);
            }
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<ClassifierData> FindClassifiersTogglingMission(MissionData missionData)
    {
        List<ClassifierData> result = new List<ClassifierData>(16);

        for (int i = 0; i < classifierDatas.Count; i++)
        {
            var anotherClassifierData = classifierDatas[i];

            var objectivesMetCounter = 0;

            for (int j = 0; j < questAssets.Count; j++)
            {
                var quest = questAssets[j];

                if (quest.Mission == null) continue;

                if (quest.Mission != missionData) continue;

                var objectives = quest.Mission.ObjectiveData;

                for (int k = 0; k < objectives.Count; k++)
                {
                    var objective = objectives[k];

                    if (objective.RequiredClassifiers == null) continue;

                    for (int l = 0; l < objective.RequiredClassifiers.Length; l++)
                    {
                        var requiredClassifier = objective.RequiredClassifiers[l];

                        foreach (var potentialClassifierData in EnumerateClassifierRequirement(requiredClassifier))
                        {
                            if (potentialClassifierData == anotherClassifierData)
                            {
                                objectivesMetCounter++;
                            }
                        }
                    }
                }
            }

            if (missionData.RequireAllObjectives)
            {
                foreach (var questAsset in questAssets)
                {
                    if (questAsset.Mission != missionData) continue;

                    if (objectivesMetCounter >= questAsset.Mission.ObjectiveData.Count)
                    {
                        result.Add(anotherClassifierData);
                        break;
                    }
                }
            } else
            {
                // an OR checkpoint will likely be its own missiondata. if there's an objective associated with a classifier, then it's likely
                // added to the first MissionData it references.
                var orObjectiveFound = false;
                foreach (var questAsset in questAssets)
                {
                    if (questAsset.Mission != missionData) continue;

                    if (questAsset.Mission.ObjectiveData.Count > 1)
                    {
                        orObjectiveFound = true;
                        break;
                    }
                }

                if (!orObjectiveFound && objectivesMetCounter > 0)
                {
                    result.Add(anotherClassifierData);
                }
            }

        }

        return result;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<ClassifierData> FindClassifiersMonitoringMission(MissionData missionData)
    {
        List<ClassifierData> result = new List<ClassifierData>(32);

        for (int i = 0; i < classifierDatas.Count; i++)
        {
            var anotherClassifierData = classifierDatas[i];

            // ignore self references directly under this classifier
            if (anotherClassifierData == missionData) continue;

            // look for missions referenced by this one (only go one level deep)
            bool referencesMission = false;
            for (int j = 0; j < missions.Count; j++)
            {
                var mission = missions[j];

                if (missionData == mission) continue;

                if (mission.ObjectiveData == null) continue;

                bool requiresClassifier = false;
                bool requiresMission = false;

                foreach (var potentialObjectiveData in mission.ObjectiveData)
                {
                    if (potentialObjectiveData.RequiredClassifiers == null) continue;

                    foreach (var classifier in potentialObjectiveData.RequiredClassifiers)
                    {
                        foreach (var potentialClassifierData in EnumerateClassifierRequirement(classifier))
                        {
                            if (potentialClassifierData == anotherClassifierData)
                            {
                                requiresClassifier = true;
                                break;
                            }
                        }

                        if (referencesMission) break;

                        foreach (var (potentialMissionData, _) in EnumerateMissionRequirement(classifier))
                        {
                            if (potentialMissionData == missionData)
                            {
                                requiresMission = true;
                                break;
                            }
                        }

                        if (referencesMission) break;
                    }

                    if (referencesMission) break;
                }

                referencesMission = requiresClassifier && requiresMission;

                if (referencesMission) break;
            }

            if (referencesMission)
            {
                result.Add(anotherClassifierData);
            }
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<RandomEncounter> FindRandomEncountersReferencingClassifier(ClassifierData classifierData)
    {
        foreach (var encounter in randomEncounters)
        {
            bool referencesClassifier = false;

            foreach (var requisite in encounter.requisites)
            {
                foreach (var potentialClassifierData in EnumerateClassifierRequirement(requisite))
                {
                    if (potentialClassifierData == classifierData)
                    {
                        referencesClassifier = true;
                        break;
                    }
                }

                if (referencesClassifier) break;
            }

            if (referencesClassifier)
            {
                yield return encounter;
            }
        }
    }
}
