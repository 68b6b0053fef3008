using System;
using Code.Utilities.Attributes;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Scenario action that starts or stops the timed intensity increase on every running spawner
    /// whose data has the same display name as the referenced spawner asset.
    /// </summary>
    [Serializable]
    public class DirectorToggleSpawnerIntensityIncreaseOverTime : AbstractScenarioClassifierAction
    {
        // The identifier for the spawner
        [CsTagRef]
        public ScriptableObjectRef SpawnerIdentifier;

        // Boolean to indicate if intensity should be increased over time (true) or stopped (false)
        [BoolToggleButtons("On", "Off")]
        public bool ToggleIncrease;

        // The modifiable intensity increase per tick
        public ModifiableInt IntensityIncreasePerTick;
        /// <summary>
        /// Passed through unchanged as the tick interval for the increase; this code applies no
        /// range check.
        /// </summary>
        public float Interval;

        // The invoked action method
        public override void Invoke(Classifier.ClassifierContext context)
        {
            // If there is no director or no spawner list there is nothing to change, so the action
            // only logs a warning and returns.
            var spawnerDirector = AIDirector.Instance;

            if (spawnerDirector == null || spawnerDirector.spawners == null)
            {
                Debug.LogWarning("spawnerDirector is null.");
                return;
            }

            // Spawners are matched by DisplayName, not by reference, so every running spawner that
            // shares the asset's display name is affected.
            if (SpawnerIdentifier.TrySkinAsset(out SpawnerProfile spawner) == false)
            {
                Debug.LogWarning("Couldn't find any Spawner with the given SpawnerIdentifier.");
                return;
            }

            foreach (var element in spawnerDirector.spawners)
            {
                if(element.spawnerData.DisplayName != spawner.DisplayName)
                    continue;
                // Toggle the intensity increase
                if (ToggleIncrease)
                {
                    // Start increasing the intensity over time
                    element.ToggleIntensityIncreaseOverTime(true, IntensityIncreasePerTick.Value, Interval);
                }
                else
                {
                    // Stop the increase of intensity
                    element.ToggleIntensityIncreaseOverTime(false, 0, 0f);
                }
            }
        }
    }
}
