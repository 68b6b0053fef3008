/*
 * Holds one outcome classifier as an editor asset and links it to the quest that owns it.
 * OnValidate points the classifier back at this asset, while the run-time Conditions list and
 * scenarioOwner are filled in by other code and are never saved with the asset.
 */
using SYSALIN.Client;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Quests/Classifier Data", order = 51)]
public partial class ClassifierData : ScriptableObject
{
    /// <summary>   The outcome classifier to activate when the specified condition is met. </summary>
    public Classifier classifier;

    [HideInInspector] public string classifierId;
    /// <summary>
    /// Set at run time and not saved with the asset; GetResultAsset reads it and logs a warning
    /// while it is still null.
    /// </summary>
    [System.NonSerialized] public Gameplay.Quests.Quest scenarioOwner;
    
    /// <summary>
    /// Null whenever no classifier is assigned, because of the null-conditional access.
    /// </summary>
    public string Id => classifier?.Id;

    /// <summary>
    /// The checks that must all pass for the classifier's actions to be chosen.
    /// </summary>
    [System.NonSerialized] public System.Collections.Generic.List<System.Func<Classifier.ClassifierContext, bool>> Conditions = new System.Collections.Generic.List<System.Func<Classifier.ClassifierContext, bool>>();
    
    /// <summary>
    /// The asset whose result this outcome decides: the quest it belongs to. Warns and hands back
    /// null while no quest owns it.
    /// </summary>
    public Gameplay.Quests.Quest GetResultAsset()
    {
        if (scenarioOwner == null)
        {
            Debug.LogWarning($"Outcome trigger {name} belongs to no quest");
        }
        return scenarioOwner;
    }

    public override string ToString()
    {
        return "Outcome trigger: " + name;
    }

    // called when variable modified in Editor, this isn't reliable when used as a library function and the values are loaded in with code
    public void OnValidate()
    {
        if (classifier != null)
        {
            classifier.ClassifierOwner = this;
        }
    }
}
