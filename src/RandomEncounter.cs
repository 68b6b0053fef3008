/*
 * Groups the classifier assets of one random encounter and activates their classifiers, building
 * the classifiers only on the first Activate call.
 */
using System;
using System.Collections.Generic;
using SYSALIN;
using UnityEngine;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;

[CreateAssetMenu(menuName = "ScriptableObjects/Random Encounters/Random Encounter", order = 52)]
public partial class RandomEncounter : ScriptableObject
{
    public List<ClassifierData> ClassifierDataObjs;

    /// <summary>
    /// NonSerialized, so the flag is not saved with the asset and is false after each load.
    /// </summary>
    [NonSerialized]
    public bool initialized = false;

    public void Activate()
    {
        if(!initialized)
        {
            for (int i = 0; i < ClassifierDataObjs.Count; i++)
            {
                // Each classifier is bound to the sector that is active at this first call; later
                // calls reuse it.
                ClassifierDataObjs[i].classifier = new Classifier(ClassifierDataObjs[i], GameSession.Instance.ActiveSector)
                {
                    DeactivateUponCompletion = false
                };
            }
            initialized = true;
        }
        for (int i = 0; i < ClassifierDataObjs.Count; i++)
        {
            ClassifierDataObjs[i].classifier.Activate();
        }
    }
}
