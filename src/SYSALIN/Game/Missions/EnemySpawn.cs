/*
 * Mission behaviour that tracks registered enemies. On each completion check it drops null or
 * destroyed ones, shows the remaining count as InfoText, and sets IsComplete once none remain
 * while it is enabled.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Enemies spawned for a mission: completes once every enemy it was given is destroyed.
    /// </summary>
    [Serializable]
    public class EnemySpawn : MissionBehaviour
    {
        [NonSerialized] public readonly List<OrbitObject> Spawned = new List<OrbitObject>();

        public void RegisterSpawned(OrbitObject enemy)
        {
            if (enemy != null && !Spawned.Contains(enemy))
            {
                Spawned.Add(enemy);
            }
        }

        public override void CheckCompletionState()
        {
            Spawned.RemoveAll(e => e == null || e.IsDestroyed);
            InfoText = $"{Spawned.Count}";
            // An enabled spawn with nothing registered completes on its first check; IsComplete is
            // never set back to false here.
            if (Enabled && Spawned.Count == 0)
            {
                IsComplete = true;
            }
            base.CheckCompletionState();
        }
    }
}
