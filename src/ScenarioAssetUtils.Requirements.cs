using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using UnityEngine;

/// <summary>
/// ScenarioAssetUtils' search of the loaded assets and of what a requirement names.
/// </summary>
public static partial class ScenarioAssetUtils
{
    /// <summary>
    /// Every loaded asset of type T.
    /// </summary>
    public static List<T> FindAssets<T>() where T : Object
    {
        return new List<T>(Resources.FindObjectsOfTypeAll<T>());
    }

    /// <summary>
    /// The classifiers the requirement names, skipping empty entries.
    /// </summary>
    public static IEnumerable<ClassifierData> EnumerateClassifierRequirement(ScenarioRequirement requirement)
    {
        if (requirement?.Classifiers == null)
            yield break;

        foreach (ClassifierData classifier in requirement.Classifiers)
        {
            if (classifier != null)
                yield return classifier;
        }
    }

    /// <summary>
    /// The missions the requirement names, each with whether it must be completed (false: failed).
    /// </summary>
    public static IEnumerable<(MissionData mission, bool mustComplete)> EnumerateMissionRequirement(ScenarioRequirement requirement)
    {
        if (requirement?.Missions == null)
            yield break;

        foreach (MissionData mission in requirement.Missions)
        {
            if (mission != null)
                yield return (mission, requirement.RequireMissionCompleted);
        }
    }
}
