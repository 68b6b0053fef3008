/*
 * A scenario classifier action that, on the server only, spawns a networked prefab in the active
 * sector and registers it with every client as a new goal.
 */
using System;
using SYSALIN.Game;
using SYSALIN.Objects;
using ResourceAssets;
using static Unity.Mathematics.math;
using UnityEngine;
using Gameplay.Ship;
using Gameplay;
using SYSALIN.Network;
using ExitGames.Client.Photon;
using Photon.Pun;
using SYSALIN.Space;
using SYSALIN.Game.Player;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.Scenarios.Actions;
using Gameplay.Quests;
using JetBrains.Annotations;
using Unity.Mathematics;
using Unity.Profiling;
using GUID = System.Guid;
using Random = UnityEngine.Random;
using static SYSALIN.Game.Scenarios.Classifier;

public class SpawnPrefabInCurrentSector : AbstractScenarioClassifierAction
{
    public GameObjectRef prefabToSpawn;
    /// <summary>   The position configuration. </summary>
    public PositioningConfig PositionInSector;
    public OrientationConfig RotationConfig;

    public override void Invoke(ClassifierContext context)
    {
        if (EncounterMonitor.Instance == null)
        {
            return;
        }

        if (EncounterMonitor.Instance.IsServer())
        {
            var session = GameSession.Instance;
            var newObjectSector = session.ActiveSector;
            
            // Falls back to the sector's main root when no positioning config has been set.
            var newObjectPos = newObjectSector.GetMainRoot().position;
            if(!PositionInSector.Equals(default(PositioningConfig)))
            {
                // The relevant object is used only when it is an OrbitObject; a null context or
                // any other type passes null.
                PositionInSector.GetObjectPosition(newObjectSector, context?.RelevantObject as OrbitObject, out newObjectPos, out _);

                // A position that was not calculated aborts the spawn entirely, so no goal is
                // added.
                if (!newObjectPos.IsCalculated())
                    return;
            }
            
            var spawnRot = RotationConfig.orientationMode.GetRotation(context, newObjectPos, RotationConfig.orientationOffset, RotationConfig.orientationJitter, newObjectSector, RotationConfig.orientationObjectRequired);
            
            var goal = prefabToSpawn.SpawnPhotonObject(newObjectPos, spawnRot, newObjectSector);

            // AllBuffered sends the view id to all clients, including clients that join later, so
            // each one adds the spawned object to its goals.
            EncounterManager.Instance.photonView.RPC(nameof(EncounterManager.AddToNewGoals),
                                                        RpcTarget.AllBuffered, goal.GetComponent<PhotonView>().ViewID);
        }
    }
}
