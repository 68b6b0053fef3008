/*
 * Finds the scene's spawners that carry a given identifier, so scenario actions can reach them by
 * reference instead of by scene object.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractScenarioClassifierAction
    {
        /// <summary>
        /// Every spawner in the scene under this identifier, disabled ones included.
        /// </summary>
        public IEnumerable<Spawner> GetAllSpawners(ScriptableObjectRef identifier)
        {
            if (identifier == null || identifier.IsNoneOrNull)
            {
                yield break;
            }

            // The search runs only when the result is enumerated, and again on each enumeration;
            // spawners with no identifier are skipped.
            foreach (Spawner spawner in UnityEngine.Object.FindObjectsOfType<Spawner>(true))
            {
                if (spawner != null && spawner.Identifier != null && spawner.Identifier.GUID.Equals(identifier.GUID))
                {
                    yield return spawner;
                }
            }
        }
    }
}
