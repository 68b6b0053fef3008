/*
 * Describes what a quest sector or scenario can spawn: a list of spawn groups, each with a count,
 * object entries, a distribution and a scatter radius, gated by scenario criteria. Callers check
 * AreCriteriaMet on a group before using it, and the group-level distribution is taken from the
 * first group only.
 */
using SYSALIN;
using UnityEngine;
using ResourceAssets;
using System;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using JetBrains.Annotations;
using UnityEngine.Serialization;


[CreateAssetMenu(menuName = "ScriptableObjects/Object Group")]
public partial class CsObjectGroup : ScriptableObject
{
    /// <summary>   List of spawn groups. </summary>
    public List<CsSpawnGroup> spawnGroups;

    /// <summary>   The spawn groups as an array, in list order. </summary>
    public CsSpawnGroup[] SpawnGroups => spawnGroups != null ? spawnGroups.ToArray() : Array.Empty<CsSpawnGroup>();

    /// <summary>   How the whole group is laid out: the first spawn group's distribution. </summary>
    public DistributionSettings distributionSettings => spawnGroups != null && spawnGroups.Count > 0 ? spawnGroups[0].distribution : null;

    /// <summary>
    /// A struct representing an object that can be spawned in a quest sector or in the game world
    /// through scenario.
    /// </summary>
    [Serializable]
    public struct ObjectEntry
    {
        [FenbeRoObjectPicker] public FenbeRoObjectRef ObjectRef; //!< The object reference						   
        public int MinimumAmount;                                    //!< Minimum amount to spawn.					  
        public int MaximumAmount;                                    //!< Maximum amount to spawn.					  
        /// <summary>
        /// Both bounds are inclusive: with MinimumAmount 2 and MaximumAmount 5, the amounts 2
        /// through 5 pass both NotLessThanMin and NotGreaterThanMax.
        /// </summary>
        public bool NotGreaterThanMax(int amount) => amount <= MaximumAmount;
        public bool NotLessThanMin(int amount)    => amount >= MinimumAmount;
    }

    /// <summary>   Represents a group of adversaries that can be spawned under certain conditions. </summary>
    [Serializable]
    public class CsSpawnGroup
    {
        /// <summary>
        /// SerializeReference lets this list hold instances of different ScenarioCriteria
        /// subclasses, stored by reference rather than as the declared base type.
        /// </summary>
        [SerializeReference]
        public List<ScenarioCriteria> scenarioCriteria;

        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the old lowercase field name
        /// when assets are loaded.
        /// </summary>
        [FormerlySerializedAs("amount")]
        public int Amount;
        
        [FormerlySerializedAs("allowDifficultyAmountAdjustment")]
        public bool AllowDifficultyAmountAdjustment;
        
        public List<ObjectEntry> ObjectEntries;

        /// <summary>   Settings for the distribution.  </summary>
        public DistributionSettings distribution;

        /// <summary>   The object this group spawns. </summary>
        public CloneStarObjectRef objectRef;

        /// <summary>   How far each spawned object may be scattered from its position. </summary>
        public float spawnScatterRadius;

        /// <summary>   The same count as Amount. </summary>
        public int amount => Amount;

        /// <summary>   Determines whether the scenario requirements for spawning are met or not. </summary>
        /// <returns>	True or not. </returns>
        public bool AreCriteriaMet()
        {
            // Starts true, so an empty criteria list, or one that holds only nulls, counts as met.
            bool allCriteriaMet = true;

            foreach (var c in scenarioCriteria)
            {
                // Unassigned slots in the list are ignored rather than treated as failing.
                if (c == null)
                {
                    continue;
                }

                if (!c.IsCriteriaMet())
                {

                    allCriteriaMet = false;
                    // The first failing criterion decides the result, so later criteria are not
                    // evaluated.
                    break;
                }
            }

            return allCriteriaMet;
        }
    }
}
