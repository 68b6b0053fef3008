/*
 * Schedules a ResourceSet event for the current story wreck, passing the configured amount with
 * one fixed constant for alloys and another for biomass, and logs the amount.
 */
using UnityEngine;
using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public class SetResources : AbstractScenarioClassifierAction
    {
        #region Inspector
        [System.Serializable]
        public enum ResourceType : byte { Alloys, Biomass }
        [SerializeField] public ResourceType resourceType;
        /// <summary>
        /// Passed unchanged to ResourceSet.Setup; no range check is applied here.
        /// </summary>
        [SerializeField] public int amount;
        #endregion Inspector

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Only the two enum cases schedule anything; any other byte value falls through with
            // no event and no log.
            switch (resourceType)
            {
                case ResourceType.Alloys:
                    {
                        Simulation.Schedule<ResourceSet>().Setup(GameScenarioManager.Instance.Simulation.GetCurrentStoryWreckId(), 7, amount);
                        Debug.Log(amount + " Alloys added.");
                        break;
                    }
                case ResourceType.Biomass:
                    {
                        Simulation.Schedule<ResourceSet>().Setup(GameScenarioManager.Instance.Simulation.GetCurrentStoryWreckId(), 9, amount);
                        Debug.Log(amount + " Biomass added.");
                        break;
                    }
            }

        }
    }
}
