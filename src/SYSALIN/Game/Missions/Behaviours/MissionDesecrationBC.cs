using System;
using Gameplay.NPC.AI;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Desecration objective: its spawner may appear after the objective starts; listeners hear
    /// when it is added.
    /// </summary>
    [Serializable]
    public class MissionDesecrationBC : MissionBehaviour
    {
        [NonSerialized] public Spawner _targetSpawner;

        public event Action OnTargetSpawnerAdded;

        public void SetTargetSpawner(Spawner spawner)
        {
            _targetSpawner = spawner;
            if (spawner != null)
                OnTargetSpawnerAdded?.Invoke();
        }
    }
}
