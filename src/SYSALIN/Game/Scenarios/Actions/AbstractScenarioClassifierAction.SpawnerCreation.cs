using Gameplay.NPC.AI;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios.Actions
{
    public abstract partial class AbstractScenarioClassifierAction
    {
        /// <summary>
        /// The spawner with this identifier, created by the AI director when there is none yet.
        /// </summary>
        public Spawner GetOrCreateSpawnerController(ScriptableObjectRef identifier)
        {
            foreach (Spawner spawner in GetAllSpawners(identifier))
            {
                return spawner;
            }

            AIDirector.Instance.CreateSpawner(identifier);
            return AIDirector.Instance.GetSpawner(identifier);
        }
    }
}
