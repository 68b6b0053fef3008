using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using UnityEngine;

/// <summary>
/// A classifier data asset made for one scenario rather than shared: scenario actions that
/// require one classifier type per action let these through.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Quests/Classifier Customized", order = 52)]
public class ClassifierCustomized : ClassifierData
{
}

/// <summary>
/// The classifiers a classifier data asset holds for one scenario.
/// </summary>
public class ClassifierContainer
{
    public ClassifierContainer(List<ClassifierContainerEntry> classifiers)
    {
        this.Classifiers = classifiers;
    }

    /// <summary>The classifier entries, in asset order.</summary>
    public List<ClassifierContainerEntry> Classifiers { get; }
}

/// <summary>
/// One classifier held by a <see cref="ClassifierContainer"/>.
/// </summary>
public class ClassifierContainerEntry
{
    private readonly object _target;

    public ClassifierContainerEntry(object target)
    {
        this._target = target;
    }

    /// <summary>The held classifier as <typeparamref name="T"/>, or null if it is not one.</summary>
    public T Reference<T>() where T : class => this._target as T;
}

/// <summary>
/// Loads the classifier container of a classifier data asset for a scenario.
/// </summary>
public static class ClassifierDataContainerExtensions
{
    /// <summary>
    /// The container of <paramref name="data"/>'s classifier for <paramref name="scenario"/>:
    /// null when the asset has no classifier; the classifier is given the scenario as its owner
    /// when it has none yet.
    /// </summary>
    public static ClassifierContainer LoadContainer(this ClassifierData data, IScenario scenario)
    {
        if (data == null || data.classifier == null)
        {
            return null;
        }

        if (data.classifier.ScenarioOwner == null)
        {
            data.classifier.ScenarioOwner = scenario;
        }

        return new ClassifierContainer(new List<ClassifierContainerEntry> { new ClassifierContainerEntry(data.classifier) });
    }
}
