using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Space;
using SYSALIN.Game.Scenarios.Actions;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Gameplay.Utilities;
using System.Linq;
using SYSALIN.Game;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An NpcAbility that spawns other NpcAI.
    /// Data should be kept by the parent AI during network syncs since it only syncs the parent AI.
    /// If not specified, the spawning world pose will be the one of the AI during the first frame this ability is active.
    /// </summary>
    public class SpawnReinforcementsAbility : BaseDurationAbility, IInRoomCallbacks
    {
        /// <summary>
        /// The units that will spawn.
        /// </summary>
        public SpawnSetup UnitsToSpawn;
        /// <summary>
        /// Whether to spawn relative to this NpcAI position, or in position local space to the space the character is at the moment.
        /// </summary>
        public bool SpawnRelativeToNpcAI;
        /// <summary>
        /// Whether the spawns should die when the parent reinforcements spawner AI dies
        /// </summary>
        public bool ShouldSpawnsDieWhenAIDies;
        /// <summary>
        /// If not dying when the AI dies, the length of seconds that will pass from when a reinforcement dies before the rest spawns start to despawn.
        /// </summary>
        public float delayBetweenSpawnsDeaths;
        /// <summary>
        /// This ability's <see cref="CG.Game.Scenarios.Actions.DistributionSettings"/>. Determines reinforcements positions among other things if the ability doesn't use the <see cref="CG.Game.Scenarios.Actions.PositioningConfig"/> from the <see cref="UnitsToSpawn"/>'s positional settings.
        /// </summary>
        public DistributionSettings DistributionSettings;
        /// <summary>
        /// This ability's <see cref="CG.Game.Scenarios.Actions.PositioningConfig"/>. Determines reinforcements positions among other things if the ability doesn't use the <see cref="CG.Game.Scenarios.Actions.PositioningConfig"/> from the <see cref="UnitsToSpawn"/>'s positional settings.
        /// </summary>
        public SYSALIN.Game.Scenarios.Actions.PositioningConfig PositioningConfig;
        /// <summary>
        /// Whether the spawned NpcAIs should be sent a command to attack a provided target or continue behaving normally.
        /// </summary>
        public bool SendsAttackCommandToSpawns;
        /// <summary>
        /// Stores the local space positions where all the reinforcements that this ability spawns shall gather
        /// </summary>
        [NonSerialized]
        public List<Vector3> LocalSpaceSpawnPositions;
        public SYSALIN.Game.Scenarios.Actions.PositioningConfig resolvedPositioningConfig;
        public Action<List<Vector3>> OnSpawnPositionsDetermined;

        public Dictionary<byte, object> instantiationData = new Dictionary<byte, object>();
        public List<OrbitObject> spawnedReinforcements = new List<OrbitObject>();
        public DataNetworkedPhase networkedPhase;
        /// <inheritdoc cref="BaseDurationAbility.Initialize(NpcAI, int)"/>
        public override void Initialize(NpcAI ai, int index)
        {
            base.Initialize(ai, index);
        }
        /// <inheritdoc cref="BaseDurationAbility.OnEnable()"/>
        public override void OnEnable()
        {
            base.OnEnable();
            // Room callbacks are registered on enable and removed on disable so no disabled
            // ability gets Photon callbacks.
            PhotonNetwork.AddCallbackTarget(this);
            // The owner rebuilds its reinforcement list from the AI's spawned objects tagged with
            // this ability's instance id, while remote clients resolve the networked NPC ids.
            if (photonView.IsMine)
            {
                spawnedReinforcements.Clear();
                foreach (OrbitObject orbitObject in ai.spawnedObjects)
                    if (orbitObject is NpcAI && IsMySpawn(orbitObject))
                        spawnedReinforcements.Add(orbitObject);
            }
            else
            {
                spawnedReinforcements.Clear();
                if (networkedPhase.npcIds != null)
                {
                    foreach (int id in networkedPhase.npcIds)
                    {
                        if (TargetManager.Instance.TryGetSpaceTargetRemote(id, out OrbitObject obj))
                        {
                            ((NpcAI)obj).spawner = this;
                            spawnedReinforcements.Add(obj);
                        }
                    }
                }
            }
        }
        /// <inheritdoc cref="BaseDurationAbility.OnDisable()"/>
        public override void OnDisable()
        {
            base.OnDisable();
            PhotonNetwork.RemoveCallbackTarget(this);
        }
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityActivated"/>
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            LocalSpaceSpawnPositions = new List<Vector3>();
            //if we're spawning relative to the parent AI, we need to take the position at the time this ability has started.
            //so now in the first frame, we need to determine that position to keep it throughout the spawns lifetime.
            if (SpawnRelativeToNpcAI)
            {
                // Unit positioning set to InPositions takes priority; otherwise this ability's own
                // positioning config is used.
                resolvedPositioningConfig = UnitsToSpawn.Positioning == SYSALIN.Game.Scenarios.Actions.PositioningTypes.InPositions ? UnitsToSpawn.PositioningConfig : PositioningConfig;
                float yDistBetweenObjects = 0;
                if (resolvedPositioningConfig.Type == SYSALIN.Game.Scenarios.Actions.PositioningTypes.InRing)
                    yDistBetweenObjects += resolvedPositioningConfig.MinYDistance;
                //we need to calculate the positions upfront
                for (int i = 0; i < UnitsToSpawn.Quantity; i++)
                {
                    Vector3 position = Vector3.zero;
                    switch (resolvedPositioningConfig.Type)
                    {
                        case SYSALIN.Game.Scenarios.Actions.PositioningTypes.InCenter:
                            position = ai.OrbitObject.transform.position;
                            break;
                        case SYSALIN.Game.Scenarios.Actions.PositioningTypes.InRing:
                            // Each ring spawn is raised by a further MinYDistance, clamped to be
                            // non-negative, so units stack upwards; with 10 and three units the
                            // offsets are 20, 30 and 40 because the start value already holds one
                            // step.
                            yDistBetweenObjects += Mathf.Max(0, resolvedPositioningConfig.MinYDistance);
                            position =
                                ai.OrbitObject.transform.position +
                                UnityEngine.Random.insideUnitSphere * Mathf.Clamp(resolvedPositioningConfig.MaxRadialDistance, resolvedPositioningConfig.MinRadialDistance, resolvedPositioningConfig.MaxRadialDistance) +
                                Vector3.up * yDistBetweenObjects;
                            break;
                        case SYSALIN.Game.Scenarios.Actions.PositioningTypes.InSquare:
                            // Square spawns are offset by up to half of each extent on each axis
                            // around the AI.
                            Vector3 localPosition = new Vector3(
                                (UnityEngine.Random.value - 0.5f) * resolvedPositioningConfig.Width,
                                (UnityEngine.Random.value - 0.5f) * resolvedPositioningConfig.Depth,
                                (UnityEngine.Random.value - 0.5f) * resolvedPositioningConfig.Height
                                );
                            position = ai.OrbitObject.transform.position + localPosition;
                            break;
                        case SYSALIN.Game.Scenarios.Actions.PositioningTypes.InPositions:
                            // Positions wrap around, so with three configured positions the fourth
                            // unit reuses the first.
                            int index = i % (UnitsToSpawn.PositioningConfig.Positions.Length);
                            position = UnitsToSpawn.PositioningConfig.GetPosition(index);
                            if (UnitsToSpawn.PositioningConfig.Relativity == SYSALIN.Game.Scenarios.Actions.PositionedSpawnSetupRelativity.ToAgent)
                            {
                                position += ai.OrbitObject.transform.position;
                            }
                            else
                            {
                                position = ai.OrbitObject.transform.position;
                            }
                            break;
                    }

                    LocalSpaceSpawnPositions.Add(position);
                }
                // Relative positions are stored in the networked phase so other clients can use
                // the same values.
                networkedPhase.localSpacePositions = LocalSpaceSpawnPositions.ToArray();
            }
            else
            {
                if (photonView.IsMine)
                {
                    // The owner uses sector spawn points minus those the combat zone has reserved,
                    // and remote clients use the networked positions.
                    LocalSpaceSpawnPositions = new List<Vector3>(ai.Sector.LocalSpaceSpawnPositions.Except(ai.CombatZone.ReservedLocalSpaceSpawnPositions));
                }
                else
                {
                    LocalSpaceSpawnPositions = new List<Vector3>(networkedPhase.localSpacePositions);
                }
            }
            // Effects are notified with the final positions on every client.
            OnSpawnPositionsDetermined?.Invoke(LocalSpaceSpawnPositions);
        }
        /// <summary>
        /// Gets the local space positions to spawn reinforcements. If the positions are determined by the <see cref="UnitsToSpawn"/>, they'll be calculated. If determined by the <see cref="SpawnReinforcementsAbility"/> the AI's space positions will be returned.
        /// </summary>
        /// <param name="spawnHandle">Spawner handle to determine probabilities if the <see cref="UnitsToSpawn"/>.</param>
        public List<Vector3> GetLocalSpaceSpawnPositions(SYSALIN.Game.Scenarios.Actions.SpawnHandle spawnHandle)
        {
            return UnitsToSpawn.Positioning == SYSALIN.Game.Scenarios.Actions.PositioningTypes.InPositions ? UnitsToSpawn.LocalPositions : new List<Vector3>(ai.Sector.LocalSpaceSpawnPositions);
        }
        ///<inheritdoc/>
        public override void OnAbilityStarted()
        {
            base.OnAbilityStarted();
        }
        /// <summary>
        /// Returns a spawn handle beased on the <see cref="UnitsToSpawn"/> and some other parameters.
        /// </summary>
        public SYSALIN.Game.Scenarios.Actions.SpawnHandle GetSpawnHandle()
        {
            return new SYSALIN.Game.Scenarios.Actions.SpawnHandle
            {
                TeamId = ai.spawner != null ? (int)ai.spawner.SectorAlly : (int)ai.Sector.SectorAlly,
                AgentCorporationIds = ai.CurrentCorporation != null ? new[] { ai.CurrentCorporation.id } : new int[] { },
                AgentRankIds = ai.CurrentRank != null ? new[] { ai.CurrentRank.Id } : new int[] { },
                ScenarioRelativeTimeSeconds = (float)ai.combatZone.TimeElapsedRelativeToScenario,
                SessionRelativeTimeSeconds = Time.time,
                SectorPosition = ai.Sector.SectorPosition,
                Universe = ai.Sector.Universe == SYSALIN.Objects.Space.Universe.Normal
                    ? SYSALIN.Game.Scenarios.Actions.Universe.Normal
                    : SYSALIN.Game.Scenarios.Actions.Universe.Bazaar,
                StarfieldIndex = ai.Sector.SectorIndex,
                InstantiationData = instantiationData,
                WorldPosition = ai.transform.position,
                islandPosition = ai.Sector.IslandTransform.position
            };
        }
        /// <summary>
        /// Determines if this is the AI that spawned a specified object.
        /// </summary>
        public bool IsMySpawn(OrbitObject orbitObject)
        {
            if (orbitObject is not NpcAI)
                return false;
            Hashtable customProps = orbitObject.InitialProperties;
            // An object counts as this ability's spawn only if its initial properties carry a
            // SpawnId equal to this ability's networked instance id.
            if (customProps is not null && customProps.TryGetValue("SpawnId", out var ai))
            {
                return ai.Equals(networkedPhase.instanceId);
            }
            return false;
        }
        public void OnMasterClientSwitched(Player newMasterClient)
        {
        }

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }
    }
}
