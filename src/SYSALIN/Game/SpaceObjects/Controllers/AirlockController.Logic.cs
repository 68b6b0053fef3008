using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The work behind the airlock coordinator: clients ask the master client, the master checks
    /// the request against the airlock's state and carries it out, and the airlocks' state (doors,
    /// safety, pressurization, pressure and temperature) travels to every client in the view's
    /// stream, so players joining later see the same airlocks.
    /// </summary>
    public partial class AirlockController
    {
        private bool _isPressurizing;
        private AirlockPressurizationType _currentPressurizationType;
        private float _syncPressure;
        private float _syncTemperature;

        /// <summary>
        /// The doors of this object's airlocks, by the door's instance id.
        /// </summary>
        public Dictionary<int, AirlockDoor> AirlockDoors
        {
            get
            {
                var doors = new Dictionary<int, AirlockDoor>();
                foreach (var door in GetComponentsInChildren<AirlockDoor>(true))
                {
                    doors[door.GetInstanceID()] = door;
                }
                return doors;
            }
        }

        /// <summary>
        /// Whether this object's airlock is pressurizing, as the master client last reported.
        /// </summary>
        public bool IsPressurizing => OwnAirlock != null && photonView != null && photonView.IsMine ? OwnAirlock.IsPressurizing : _isPressurizing;

        /// <summary>
        /// The kind of pressurization last started in this object's airlock.
        /// </summary>
        public AirlockPressurizationType CurrentPressurizationType => OwnAirlock != null && photonView != null && photonView.IsMine ? OwnAirlock.PreviousPressurizationType : _currentPressurizationType;

        /// <summary>
        /// The pressure and temperature of this object's airlock, as the master client last
        /// reported them; on the master, the airlock's own.
        /// </summary>
        public float SyncPressure => OwnAirPoint != null ? OwnAirPoint.Atmosphere.pressure : _syncPressure;
        public float SyncTemperature => OwnAirPoint != null ? OwnAirPoint.Atmosphere.temperature : _syncTemperature;

        private Gameplay.Atmosphere.RoomPoint OwnAirPoint => OwnAirlock != null && photonView != null && photonView.IsMine ? OwnAirlock.airlockAtmospherePoint : null;

        /// <summary>
        /// The pressurization the airlock's button starts next: to the outside after the ship's
        /// atmosphere, else to the ship's.
        /// </summary>
        public AirlockPressurizationType NextPressurizationType =>
            CurrentPressurizationType == AirlockPressurizationType.ShipAtmosphere ? AirlockPressurizationType.ExteriorAtmosphere : AirlockPressurizationType.ShipAtmosphere;

        /// <summary>
        /// The airlock on this object, else the first one registered.
        /// </summary>
        private SYSALIN.Client.Ship.Airlock OwnAirlock
        {
            get
            {
                var own = GetComponent<SYSALIN.Client.Ship.Airlock>();
                return own != null ? own : airlocks?.FirstOrDefault();
            }
        }

        private IEnumerable<SYSALIN.Client.Ship.Airlock> GetAirlocksOrEmpty()
        {
            return airlocks ?? Enumerable.Empty<SYSALIN.Client.Ship.Airlock>();
        }

        private void AddPhotonCallbackTarget()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        private void RemovePhotonCallbackTarget()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        private void RegisterAirlockCore(SYSALIN.Client.Ship.Airlock airlock)
        {
            if (airlock == null)
            {
                return;
            }
            airlocks ??= new List<SYSALIN.Client.Ship.Airlock>();
            if (!airlocks.Contains(airlock))
            {
                airlocks.Add(airlock);
            }
            airlock.airlockController = this;
        }

        private void RequestAirlockSafetyCore(SYSALIN.Client.Ship.Airlock airlock, bool safetyOn)
        {
            int index = IndexOf(airlock);
            if (index >= 0)
            {
                photonView.RPC(nameof(NetworkSafetyRequest), RpcTarget.MasterClient, index, safetyOn);
            }
        }

        private void RequestAirlockDoorOpenCore(SYSALIN.Client.Ship.Airlock airlock, AirlockDoorType type, bool open)
        {
            int index = IndexOf(airlock);
            if (index >= 0)
            {
                photonView.RPC(nameof(NetworkAirlockOpenRequest), RpcTarget.MasterClient, index, type, open);
            }
        }

        private void RequestStartPressurizationCore(SYSALIN.Client.Ship.Airlock airlock, AirlockPressurizationType type)
        {
            int index = IndexOf(airlock);
            if (index >= 0)
            {
                photonView.RPC(nameof(NetworkStartPressurization), RpcTarget.MasterClient, index, type);
            }
        }

        /// <summary>
        /// A door may open only while the airlock is not pressurizing and every other door is
        /// closed; closing is always allowed.
        /// </summary>
        private void NetworkAirlockOpenRequestCore(int index, AirlockDoorType type, bool open, PhotonMessageInfo info)
        {
            var airlock = AirlockAt(index);
            if (airlock == null || !PhotonNetwork.IsMasterClient)
            {
                return;
            }

            if (open)
            {
                if (airlock.IsPressurizing)
                {
                    return;
                }
                bool otherDoorOpen = airlock.airlockDoors != null && airlock.airlockDoors.Any(door => door != null && door.airlockDoorType != type && door.IsOpen);
                if (otherDoorOpen)
                {
                    return;
                }
            }
            airlock.SetDoorOpen(type, open);
        }

        private void NetworkSafetyRequestCore(int index, bool safetyOn, PhotonMessageInfo info)
        {
            var airlock = AirlockAt(index);
            if (airlock != null && PhotonNetwork.IsMasterClient)
            {
                airlock.SetDoorSafety(safetyOn);
            }
        }

        /// <summary>
        /// Pressurization starts only with every door closed and none already running.
        /// </summary>
        private void NetworkStartPressurizationCore(int index, AirlockPressurizationType type, PhotonMessageInfo info)
        {
            var airlock = AirlockAt(index);
            if (airlock == null || !PhotonNetwork.IsMasterClient || airlock.IsPressurizing || !airlock.AreAllDoorsClosed())
            {
                return;
            }
            airlock.StartPressurization(type);
        }

        private void OnPhotonSerializeViewCore(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                WriteStream(stream);
            }
            else
            {
                ReadStream(stream);
            }
        }

        /// <summary>
        /// Per airlock, in list order: pressurizing, the last pressurization, pressure,
        /// temperature, safety, then each door's open state.
        /// </summary>
        private void WriteStreamCore(PhotonStream stream)
        {
            var list = GetAirlocksOrEmpty().ToList();
            stream.SendNext(list.Count);
            foreach (var airlock in list)
            {
                stream.SendNext(airlock.IsPressurizing);
                stream.SendNext((int)airlock.PreviousPressurizationType);
                stream.SendNext(airlock.airlockAtmospherePoint != null ? airlock.airlockAtmospherePoint.Atmosphere.pressure : 0f);
                stream.SendNext(airlock.airlockAtmospherePoint != null ? airlock.airlockAtmospherePoint.Atmosphere.temperature : 0f);
                stream.SendNext(airlock.IsSafetyEnabled);
                int doorCount = airlock.airlockDoors?.Count ?? 0;
                stream.SendNext(doorCount);
                for (int i = 0; i < doorCount; i++)
                {
                    stream.SendNext(airlock.airlockDoors[i] != null && airlock.airlockDoors[i].IsOpen);
                }
            }
        }

        private void ReadStreamCore(PhotonStream stream)
        {
            int count = (int)stream.ReceiveNext();
            var own = OwnAirlock;
            for (int a = 0; a < count; a++)
            {
                bool pressurizing = (bool)stream.ReceiveNext();
                var type = (AirlockPressurizationType)(int)stream.ReceiveNext();
                float pressure = (float)stream.ReceiveNext();
                float temperature = (float)stream.ReceiveNext();
                bool safety = (bool)stream.ReceiveNext();
                int doorCount = (int)stream.ReceiveNext();
                var airlock = AirlockAt(a);
                for (int i = 0; i < doorCount; i++)
                {
                    bool open = (bool)stream.ReceiveNext();
                    if (airlock != null && airlock.airlockDoors != null && i < airlock.airlockDoors.Count && airlock.airlockDoors[i] != null && airlock.airlockDoors[i].IsOpen != open)
                    {
                        airlock.airlockDoors[i].IsOpen = open;
                    }
                }

                if (airlock == null)
                {
                    continue;
                }
                if (airlock.IsSafetyEnabled != safety)
                {
                    airlock.SetDoorSafety(safety);
                }
                if (airlock == own)
                {
                    _isPressurizing = pressurizing;
                    _currentPressurizationType = type;
                    _syncPressure = pressure;
                    _syncTemperature = temperature;
                }
                airlock.PreviousPressurizationType = type;
                if (airlock.IsPressurizing != pressurizing)
                {
                    airlock.IsPressurizing = pressurizing;
                }
                airlock.UpdatePressurization();
            }
        }

        private int IndexOf(SYSALIN.Client.Ship.Airlock airlock)
        {
            return airlocks == null || airlock == null ? -1 : airlocks.IndexOf(airlock);
        }

        private SYSALIN.Client.Ship.Airlock AirlockAt(int index)
        {
            return airlocks != null && index >= 0 && index < airlocks.Count ? airlocks[index] : null;
        }
    }
}
