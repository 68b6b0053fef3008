using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// Placing a whole group in the world at once, as a scenario's spawn action does.
/// </summary>
public partial class CsObjectGroup
{
    /// <summary>
    /// Spawns the group around the position, puts each object under the root, files it under the
    /// scenario references, lets it jump in when asked and hands it to onSpawned.
    /// </summary>
    public List<OrbitObject> NestInWorld(Transform root, Vector3 position, int seed, bool jumpIn, double range, bool jumpBeginsCharged, Action<OrbitObject> onSpawned, List<CsObjectReference> scenarioObjectReferences)
    {
        var handle = new SpawnHandle(GameSessionSector.ClientSector, distributionSettings, null);
        handle.SetPosition(position);

        var spawned = SpawnUtils.SpawnGroup(this, handle);
        spawned.RemoveAll(orbitObject => orbitObject == null);
        foreach (var orbitObject in spawned)
        {
            if (root != null)
            {
                orbitObject.transform.SetParent(root, true);
            }
            orbitObject.Registration.SetScenarioObjectReferences(scenarioObjectReferences);
            onSpawned?.Invoke(orbitObject);
        }

        if (jumpIn)
        {
            SpawnUtils.SetJumpIn(spawned, handle);
        }
        return spawned;
    }
}
