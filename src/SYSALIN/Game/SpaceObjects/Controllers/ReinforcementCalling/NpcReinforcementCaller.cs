/*
 * Lets an NPC call reinforcements after a timed channel, driven by the server. StartCall records
 * the network start time and broadcasts NotifyCallStarted. Update on the server waits CallDuration
 * seconds, then broadcasts CallSuccessful, which spawns the configured setup near the caller on
 * the server. CallInterrupted, including on a master client switch, cancels a running call. Spawns
 * are kept in spawnedReinforcements so they can be killed when the owner's orbit-object state
 * changes, or self-destructed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Space;
using Client.Player.Interactions;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.SpaceObjects.Controllers.ReinforcementCalling
{
    public partial class NpcReinforcementCaller : NpcController<SpaceCraft>
    {

        /// <summary>
        /// Keeps values serialized under the old field name; its ReferencedAbilityId selects the
        /// activatable used for spawned NPC data.
        /// </summary>
        [FormerlySerializedAs("contextInfo")]
        public ContextInfo reinforcementAbilityContextInfo;

        public ReinforcementConfig reinforcementConfig;

        [Serializable]
        public struct ReinforcementConfig
        {
            /// <summary>
            /// Seconds; Update converts this to milliseconds, so 2.5 becomes 2500.
            /// </summary>
            public float CallDuration;
            /// <summary>
            /// A zero vector makes SpawnReinforcements pick a random direction 200 units out
            /// instead.
            /// </summary>
            public Vector3 PositionOffset;
            /// <summary>
            /// Its inverse is passed as the spawned NPCs' passive flag. When the caller has no
            /// targets, it also allows handing over the lead target.
            /// </summary>
            public bool ArriveAggressive;

            public SpawnSetup SpawnSetup;
        }

        /// <summary>
        /// Decides whether OnEnable hooks OnOwnerDestroyed, and is passed into the spawned NPC
        /// data.
        /// </summary>
        public bool SummonsGetDestroyedWhenOwnerDestroyed;
        public float DelayBetweenSpawnsDeaths;

        /// <summary>
        /// Rebuilt on each spawn, with key 0 holding the serialized NPC data.
        /// </summary>
        public Dictionary<byte, object> instantiationData = new Dictionary<byte, object>();

        public List<OrbitObject> spawnedReinforcements = new List<OrbitObject>();

        public bool _isCalling;
        public int _callStartTimeInMilliseconds;

        /// <summary>
        /// Blocks any further StartCall after one success; nothing in this class clears it.
        /// </summary>
        public bool _hasSuccessfullyCalled;

        public Turret turret;



        /// <summary>
        /// Mirrors the turret's power state from the last IsAbilityPowered call.
        /// </summary>
        public bool _useAbstractTurretPowerState;

        [UnityEngine.SerializeField]
        public UnityEngine.Events.UnityEvent callStarted;
        [UnityEngine.SerializeField]
        public UnityEngine.Events.UnityEvent callEnded;
        [UnityEngine.SerializeField]
        public UnityEngine.Events.UnityEvent callCancelled;
        [UnityEngine.SerializeField]
        public UnityEngine.Events.UnityEvent callSuccessful;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
            
            // Hooks are added only on the server; clients follow the call through RPCs.
            if (!NetworkManager.IsServer)
                return;

            if (SummonsGetDestroyedWhenOwnerDestroyed)
            {
                Npc.OnOrbitObjectStateChange += OnOwnerDestroyed;
            }

            if (turret != null)
            {
                turret.OnTurretPowerInitiated += IsAbilityPowered;
            }
        }

        #region Summon Destruction Logic
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            base.OnDisable();
            
            if (!NetworkManager.IsServer)
                return;
            
            if (SummonsGetDestroyedWhenOwnerDestroyed)
            {
                Npc.OnOrbitObjectStateChange -= OnOwnerDestroyed;
            }
            if (turret != null)
            {
                turret.OnTurretPowerInitiated -= IsAbilityPowered;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOwnerDestroyed(OrbitObject owner)
        {
            List<OrbitObject> spawnsToRemove = null;

            // Damages each live spawn by its full working health, credited to the owner's guid.
            // Removal happens in a second loop, so the indices of the first loop stay valid.
            for (int i = 0; i < spawnedReinforcements.Count; i++)
            {
                OrbitObject spawn = spawnedReinforcements[i];
                if (spawn._isSelfDestructing || spawn.IsDestroyed)
                    continue;
                
                spawn.ApplyDamage(spawn.GetCurrentWorkingHealth(), DamageClass.Unknown, owner._guid);
                spawnsToRemove ??= new List<OrbitObject>();
                spawnsToRemove.Add(spawn);
            }

            if (spawnsToRemove != null)
            {
                for (int i = 0; i < spawnsToRemove.Count; i++)
                {
                    spawnedReinforcements.Remove(spawnsToRemove[i]);
                }
            }
        }
        #endregion
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (!NetworkManager.IsServer)
                return;
            
            if (_isCalling)
            {
                // Compares elapsed network milliseconds: CallDuration 3 with a start of 10000
                // succeeds once NetworkManager.Time reaches 13000.
                int callDurationInMillis = (int)(1000*reinforcementConfig.CallDuration);
                if (NetworkManager.Time - _callStartTimeInMilliseconds >= callDurationInMillis)
                {
                    _isCalling = false;
                    _hasSuccessfullyCalled = true;
                    // AllBuffered, so clients that join later also replay the success.
                    photonView.RPC(nameof(CallSuccessful), RpcTarget.AllBuffered);
                }
            }
        }
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
            
            if (NetworkManager.IsServer)
            {
                // Marks each remaining spawn before self-destructing it, so later passes skip it.
                foreach (var spawn in spawnedReinforcements)
                {
                    if (spawn._isSelfDestructing || spawn.IsDestroyed)
                        continue;
                    
                    spawn._isSelfDestructing = true;
                    spawn.DOKillselfDestruct();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsAbilityPowered()
        {
            _useAbstractTurretPowerState = turret.IsPowered;
            return turret.IsPowered;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Test Start Call")]
        public void StartCall()
        {
            
            // Only one successful call is allowed per caller.
            if (_hasSuccessfullyCalled)
                return;
                 
            // Set locally here, then overwritten by NotifyCallStarted from the RPC's server
            // timestamp.
            _callStartTimeInMilliseconds = NetworkManager.Time;
            
            photonView.RPC(nameof(NotifyCallStarted), RpcTarget.AllBuffered);
            
            _isCalling = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallInterrupted()
        {
            // Does nothing when no call is running.
            if (!_isCalling)
                return;

            _callStartTimeInMilliseconds = 0;
            
            photonView.RPC(nameof(NotifyCallInterrupted), RpcTarget.AllBuffered );
            _isCalling = false;

            // Only the interrupting instance invokes callCancelled; every client gets callEnded
            // through the RPC.
            callCancelled?.Invoke();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SpawnReinforcements(NpcReinforcementCaller caller)
        {
            // Dead spawns are pruned before any early return.
            caller.spawnedReinforcements.RemoveAll(spawn => spawn.IsDead);
            if (caller.Npc == null)
                return;
            
            if (!NetworkManager.IsServer)
                return;
            
            if (SDKManager.Session.site == null)
                return;
            
            Vector3 positionOffset = caller.reinforcementConfig.PositionOffset;

            var myRotation = caller.transform.rotation;

            // A nonzero offset is rotated, combined with the site's LocalWorldOffset, then rotated
            // again. A zero offset gives a random direction of length 200, also rotated.
            var vOut = myRotation * (positionOffset.sqrMagnitude > 0f
                ? (SDKManager.Session.site.LocalWorldOffset*(myRotation*positionOffset))
                : RandomExtensions.insideUnitSphere.normalized * 200);

            List<OrbitObject> desiredTargets = caller.Npc.CurrentTargets;

            // Aggressive arrival with no current targets: the lead target is handed over only if
            // SpaceManager.K_RelevantTargets contains it, otherwise CurrentTargets is passed.
            if (caller.reinforcementConfig.ArriveAggressive && caller.Npc.TargetsCount == 0)
            {
                var desired = SpaceManager.K_RelevantTargets;

                if (desired.Contains(caller.Npc.LeadTarget))
                {
                    desiredTargets = new List<OrbitObject>() { caller.Npc.LeadTarget };
                }
            }

            // Collision stays disabled for the spawn setup's delay.
            NpcInteraction.NpcData npcData = new NpcInteraction.NpcData(
                ModuleRegistry.GetActivatable(reinforcementAbilityContextInfo.ReferencedAbilityId),
                caller.reinforcementConfig.SpawnSetup.spawnParameters().ToArray(),
                caller.transform.position + vOut,
                caller.transform.rotation,
                Vector3.zero,
                caller.Npc._guid,
                !caller.reinforcementConfig.ArriveAggressive,
                disableCollisionDuration: caller.reinforcementConfig.SpawnSetup.delay,
                disableCollisionCounter: 0,
                caller.Npc._pirateOrbitObject != null,
                isFriendly: false,
                SummonsGetDestroyedWhenOwnerDestroyed,
                DelayBetweenSpawnsDeaths,
                desiredTargets,
                caller.Npc.LeadTarget
            );

            NpcInteraction.NpcData[] npcDatas = new [] { npcData };
            byte[] npcByteData = SerializationUtility.Serialize(npcDatas);

            caller.instantiationData = new Dictionary<byte, object>(){ {0, npcByteData }};

            // Uses the caller's sector when it has an orbit object, otherwise null, and copies
            // every instantiation entry into the handle.
            var handle = new SpawnHandle(caller.OrbitObject != null ? caller.OrbitObject.sector : null, DistributionSettings.Default, caller.OrbitObject);
            handle.Position = caller.transform.position + vOut;
            foreach (var entry in caller.instantiationData)
                handle.InstantiationData[entry.Key] = entry.Value;
            // Tracked for IsMySpawn and for the cleanup on owner destruction.
            caller.spawnedReinforcements.AddRange(SpawnUtils.Spawn(caller.reinforcementConfig.SpawnSetup, handle));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMySpawn(OrbitObject orbitObject)
        {
            return spawnedReinforcements.Contains(orbitObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
            // A new master client cancels a call that is in progress.
            if (_isCalling && NetworkManager.IsMasterClient)
            {
                CallInterrupted();
            }
        }

        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyCallStarted(PhotonMessageInfo info)
        {
            _isCalling = true;
            // The server timestamp gives every client the same start time.
            _callStartTimeInMilliseconds = info.SentServerTimestamp;
            
            callStarted?.Invoke();

        }

        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyCallInterrupted()
        {
            _isCalling = false;
            callEnded?.Invoke();
        }

        [PunRPC]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallSuccessful()
        {
            // Every client clears the call, but only the server spawns.
            _callStartTimeInMilliseconds = 0;
                
            if (NetworkManager.IsServer)
            {
                SpawnReinforcements(this);
            }
            _isCalling = false;
            
            callSuccessful?.Invoke();
        }
    }
}
