/*
 * Picks a weighted random encounter using the sector-wide encounter RNG, returning null when the
 * roll lands in the no-encounter share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Network;
using SYSALIN.Space;
using ResourceAssets;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Random Encounters/Random Encounter Table", order = 52)]
public class RandomEncounterTable : ScriptableObject
{
    public int NoEncounterWeight;
    public List<RandomEncounterTableWeight> Encounters;
    
    public ScriptableObjectRef GetRandomEncounter()
    {
        var totalWeight = Encounters.Sum(c => c.weight) + Mathf.Clamp(NoEncounterWeight, 0, Int32.MaxValue);
        var encounterNumber = EncounterMonitor.Instance.RngCoordinator.sectorWideEncounterSelection.Next(0, totalWeight);
        
        foreach (var encounter in Encounters)
        {
            encounterNumber -= encounter.weight;
            // Example: weights 2 and 3 with NoEncounterWeight 5 give a total of 10; a roll of 1
            // returns the first encounter, 4 returns the second, and 7 falls through to null.
            if (encounterNumber < 0)
            {
                return encounter.Encounter;
            }
        }
        return null;
    }
}
