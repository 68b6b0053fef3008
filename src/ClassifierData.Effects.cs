using System;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;

/// <summary>
/// ClassifierData as the scenario editor's tools read it: the classifiers under it, and the sets
/// of actions it always runs.
/// </summary>
public partial class ClassifierData
{
    public List<ClassifierData> SubClassifiers = new List<ClassifierData>();

    public ClassifierActionSet[] FixedActionSetEffects = new ClassifierActionSet[0];
}

/// <summary>
/// A set of scenario actions run together.
/// </summary>
[Serializable]
public class ClassifierActionSet
{
    public AbstractScenarioClassifierAction[] Actions = new AbstractScenarioClassifierAction[0];
}
