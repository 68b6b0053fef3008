/*
 * A spacecraft that groups drones. _allDrones collects every drone passed to AddDrone, while
 * _activeDrones, exposed as Drones, is the set the swarm commands. Intercept and aggression
 * requests fan out to the active drones and, where present, to the Controller. Photon
 * serialization sends only the active count; a receiving client marks the swarm inactive when that
 * count is positive and nothing has been received yet for its sector's star. A sector listener
 * lets the master client destroy the swarm's own object when it is reported destroyed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Objects;
using SYSALIN.Client.Ship;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Repair;
using SYSALIN.Space.Projectiles;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Utils;
using Photon.Pun;
using SYSALIN.UI;
using DG.Tweening;
using FMODUnity;
using Gameplay;
using UnityEngine;
using UnityEngine.Events;
using Action = System.Action;

namespace SYSALIN.Space
{
    public partial class Swarm : SpaceCraft, ISwarm
    {
        /// <summary>
        /// AddDrone fills only this list. The active list is replaced through the Drones setter.
        /// </summary>
        public List<IDrone> _allDrones = new List<IDrone>();
        public List<IDrone> _activeDrones = new List<IDrone>();

        /// <summary>
        /// Optional, and checked for null before InterceptPlayer uses it.
        /// </summary>
        [NonSerialized]
        public SYSALIN.Game.SpaceObjects.Controllers.SwarmController
            Controller;

        /// <summary>
        /// Read from the global settings on every access.
        /// </summary>
        public int InitialDroneCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GlobalSettings.Instance.GetInt("InitialDroneCount");
        }

        public List<IDrone> AllDrones
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _allDrones;
        }

        public List<IDrone> Drones
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _activeDrones;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _activeDrones = value;
        }

        public Action<Drone> DroneAdded;

        [NonSerialized] public GameSessionSector _sector;

        /// <summary>
        /// Compensates forces for the swarm's scale; negative until worked out.
        /// </summary>
        [NonSerialized] public float _unityScaleCompensation = -1f;

        /// <summary>
        /// How far drones may stray from the swarm's lock target before they are pulled back.
        /// </summary>
        public float maxDistance = 500f;

        /// <summary>
        /// What the swarm holds its drones around; the swarm itself unless set.
        /// </summary>
        [SerializeField] public Transform lockTarget;

        /// <summary>
        /// Falls back to the swarm's own transform when no lock target is set.
        /// </summary>
        public Transform lockTargetTransform => lockTarget != null ? lockTarget : transform;
        
        public override GameSessionSector Sector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _sector;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _sector = value;
        }

        public override Vector3 WorldPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => transform.position;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => transform.position = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDrone(Drone drone)
        {
            // List.Add accepts duplicates, so adding the same drone twice lists it twice.
            _allDrones.Add(drone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
            if (stream.IsWriting)
            {
                // Only the count is written. The reading side must read exactly one int after the
                // base data, in the same order.
                stream.SendNext(_activeDrones.Count);
                Debug_PhotonNetwork.LogSomething($"Swarm {name} has {_activeDrones.Count} active drones, from main?");
            }
            else
            {
                int sleepyDroneCount = (int)stream.ReceiveNext();
                // Needs Sector and its Star to be set. An active count of zero never changes the
                // state.
                if (sleepyDroneCount > 0 && (!CreaturesManager.Instance.PhotonReceievedOrbitObjects.ContainsKey(Sector.Star.ViewID) 
                                         ||
                                         CreaturesManager.Instance.PhotonReceievedOrbitObjects[Sector.Star.ViewID].Count == 0))
                {
                    SetSynchState(ObjectSyncedState.InActive);
                    Debug_PhotonNetwork.LogSomething($"Swarm {name} has {sleepyDroneCount} active drones, from secondary");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();
            // Uses the X scale only. A scale of 8 gives 1 / 8^0.6666, about 0.25.
            _unityScaleCompensation = 1 / (float)System.Math.Pow(transform.localScale.x, 0.6666);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // The shared set is keyed by Position, so Start attaches the listener only for the
            // first swarm seen at a given position. OnEnable attaches its listener independently
            // of this set.
            if (Sector != null)
                if (!CreaturesManager.Instance.SwarmDestroyedListenersFirstTime.Contains(Position))
                {
                    Sector.AttachSpaceObjectDestroyedListener(Internal_SpaceObjectDestroyed);
                    CreaturesManager.Instance.SwarmDestroyedListenersFirstTime.Add(Position);
                }

            // Recomputes the value if it is still at the negative placeholder when Start runs.
            if (_unityScaleCompensation < 0)
            {
                _unityScaleCompensation = 1 / (float)System.Math.Pow(transform.localScale.x, 0.6666);
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
            if (Sector != null)
                Sector.AttachSpaceObjectDestroyedListener(Internal_SpaceObjectDestroyed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            base.OnDisable();
            if (Sector != null)
                Sector.RemoveSpaceObjectDestroyedListener(Internal_SpaceObjectDestroyed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Internal_SpaceObjectDestroyed(IOrbitObject o, GameSessionSector sector)
        {
            // Only the master client cleans up and destroys the object. Other clients ignore the
            // event.
            if (!PhotonNetwork.IsMasterClient)
                return;

            if (o == this)
            {
                PhotonNetwork.LocalCleanPhotonView(GetComponent<PhotonView>());
                Destroy(gameObject);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InterceptPlayer(SYSALIN.Game.Player.Player player)
        {
            foreach (var e in Drones)
            {
                // For a non-local player the loop stops on its first pass, so drones only ever
                // intercept the local player's ship. The Controller is told about any player.
                if (!(player is SYSALIN.Game.Player.LocalPlayer)) break;
                e.InterceptPlayer(PlayerControlledShip.LocalPlayerShip);
            }

            if (Controller != null)
                Controller.InterceptPlayerRequest(player);
        }
        
        /// <summary>
        /// Checks to see if there are any EVA shooters in the swarm
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasEvaShooters()
        {
            // List.Find returns null when no match exists, so this is true only if some active
            // drone's SpaceCraft is an EvaShooter.
            return _activeDrones.Find((d => { return d.SpaceCraft is EvaShooter; })) != null;
        }

        /// <summary>
        /// Sets all drones in swarm to be aggressive towards specific target
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetAggressiveTowards(OrbitObject target)
        {
            base.SetAggressiveTowards(target);
            for (int i = 0; i < _activeDrones.Count; i++)
            {
                // Null entries and entries that are not Drone instances are skipped.
                if (_activeDrones[i] != null && _activeDrones[i] is Drone)
                {
                    (_activeDrones[i] as Drone).SetAggressiveTowards(target);
                }
            }
        } 
    }
}
