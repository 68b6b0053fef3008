/*
 * Adds one progress for each destroyed orbit object whose archetype reference is in
 * EnemyArchetypes.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine.SceneManagement;

public class PlayerMetricKillEnemiesAsGroup : PlayerMetric
{
    public List<CsObjectReference> EnemyArchetypes;

    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnSpaceObjectDestroyed(OrbitObject orbitObject, GameSessionSector gameSessionSector)
    {
        if (EnemyArchetypes == null)
            return;

        // A null or empty list matches nothing, so no progress is added.
        if (EnemyArchetypes.Count <= 0)
            return;

        if (EnemyArchetypes.Contains(orbitObject.ArchetypeCSRef()))
            AddProgress(1);
    }
}
