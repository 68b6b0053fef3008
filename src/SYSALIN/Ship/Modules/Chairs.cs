/*
 * Keeps a map from chair index to Photon player for a ship module and keeps it the same on every
 * client. Only the master client seats players: it sends a buffered RPC that every client applies.
 * The owner also streams the whole map in OnPhotonSerializeView, and readers replace their own map
 * with it. The component registers for Photon room callbacks while enabled. When the master
 * changes, the map is rebuilt from the ship's current actor numbers; when a player leaves, the
 * master only records the seat in chairsToFree.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Status;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

using Player = Photon.Realtime.Player;

namespace SYSALIN.Ship.Modules
{
    public partial class Chairs : ChairBase, IInRoomCallbacks, IPunObservable
    {
        [SerializeField]
        public int numberOfChairs;
        
        /// <summary>
        /// Maps chair index to seated player; the presence of a key is what counts as occupied.
        /// </summary>
        public readonly IDictionary<int, Player> chairs = new Dictionary<int, Player>();
        /// <summary>
        /// Filled on the master with the chair index of each player who left; cleared whenever the
        /// master changes or a stream update is read.
        /// </summary>
        public readonly IDictionary<int, Player> chairsToFree = new Dictionary<int, Player>();


        [SerializeField]
        public Transform seatedPoint;

        [SerializeField]
        public Transform unseatedPoint;

        public CellModule Module;

        public override void OnChairTakenLocal()
        {
            Debug.Log("You have taken a chair");
        }

        public override CellModule ConnectedModule => Module;
        public int NumberOfChairs => numberOfChairs;

        public override Transform SeatedPoint => seatedPoint;
        public override Transform UnseatedPoint => unseatedPoint;

        public void Awake()
        {
            Module = GetComponent<CellModule>();
        }

        public void OnDestroy()
        {
            // Drops the Photon callback registration so a destroyed component is not called back.
            OnDisable();
        }

        public override void TrySitInChair()
        {
            // Only chair 0 is requested, and OccupyChair(int) does nothing unless the local player
            // is the master client.
            if (!IsChairOccupied(0))
            {
                OccupyChair(0);
            }
        }

        public override void OnChairTakenGlobal() { }

        public override void OnChairFreedGlobal() { }


        #region unity

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        #endregion

        public bool IsChairOccupied(int i)
        {
            // Occupancy is key presence only, so a chair mapped to a null player still counts as
            // taken.
            return chairs.TryGetValue(i, out _);
        }

        public Player GetPlayerAtChair(int i)
        {
            if (chairs.TryGetValue(i, out var p))
            {
                return p;
            }

            return null;
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            // Both maps are emptied and every actor in the ship's list is seated again in turn, so
            // chair indexes after a master switch can differ from those before it.
            chairs.Clear();
            chairsToFree.Clear();

            foreach (int i in Module.Node.Ship.CurrentPlayerActorNumbers)
            {
                var photonPlayer = PhotonNetwork.CurrentRoom.Players[i];
                OccupyChair(GetFreeChairIdx(), photonPlayer);
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // The whole dictionary is sent as one object, and the reading side casts it back
                // to IDictionary<int, Player>.
                stream.SendNext(this.chairs);
            }
            else
            {
                // Readers throw away their own state and take the owner's map as it arrives, so a
                // change made on a non-owner lasts only until the next update.
                chairs.Clear();
                chairsToFree.Clear();

                var serverChairs = (IDictionary<int, Player>) stream.ReceiveNext();
                foreach (var c in serverChairs)
                {
                    chairs.Add(c);
                }
            }
        }

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            Debug.Log($"Player {newPlayer} has entered the game!");
            // Players who already have a seat are left where they are.
            if (GetSitTransform(newPlayer) == null)
            {
                var newSitTransform = GetFreeChairIdx();
                OccupyChair(newSitTransform, newPlayer);
                if (GetSitTransform(newPlayer) != null)
                {
                    Debug.Log($"Seating new player {newPlayer} at chair {chairs[newSitTransform]}");
                }
                else
                {
                    Debug.LogError($"Something went wrong when seating {newPlayer} at chair {chairs[newSitTransform]}");
                }
            }
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            Debug.Log($"Player {otherPlayer} has left the game!!");

            // Only the master records departures.
            if (!PhotonNetwork.IsMasterClient) return;

            // Overwrites any earlier entry for the same chair index.
            chairsToFree[GetSitTransformIdx(otherPlayer)] = otherPlayer;
            Debug.Log($"Player {otherPlayer} has left the game! Marking player seat for cleanup!");
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps) { }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { }


        #region PUN rpcs

        /// <summary>
        /// Only the master client can execute this!
        /// </summary>
        /// <param name="chairIdx"></param>
        public void OccupyChair(int chairIdx)
        {
            if (PhotonNetwork.LocalPlayer.IsMasterClient)
            {
                // AllBufferedViaServer routes the call through the server to every client, the
                // sender included, and buffers it so clients that join later replay it.
                this.photonView.RPC(nameof(OccupyChair), RpcTarget.AllBufferedViaServer, chairIdx);
            }
        }

        /// <summary>
        /// This RPC is called by the master client to notify all other clients that a chair is occupied (globally)
        /// </summary>
        /// <param name="chairIdx"></param>
        /// <param name="info">Info about the RPC that can be used to get details about who just sat</param>
        [PunRPC]
        public void OccupyChair(int chairIdx, PhotonMessageInfo info)
        {
            Logging.LogRPC("occupying chair", info);
            // Calls from anyone but the master are ignored; the player stored for the chair is the
            // sender of the call, which is the master client.
            if (info.Sender.IsMasterClient)
            {
                // occupy a chair that the master client has already set the seat for
                OccupyChair(chairIdx, info.Sender);
            }
        }

        public void OccupyChair(int chairIdx, Player newPlayer)
        {
            chairs[chairIdx] = newPlayer;
            Debug.Log($"Player {newPlayer} is seated at chair {chairIdx}");

            // When the chair's room index is 0, the seated player's user id is also stored as the
            // ship's cached operator id.
            if (ShipDoorsModule.GetPlayerRoomIndex(chairIdx) == 0)
            {
                // if this is an operator chair, treat our current config as valid.
                ShipStatus.Of(Module.Node.Ship).CachedOperatorId = newPlayer.UserId;
            }
        }


        /// <summary>
        /// This RPC is called by the master client to notify all clients that one chair has freed. This is called after all player exit animations have been completed.
        /// </summary>
        /// <param name="chairIdx">chair indes to free</param>
        /// <param name="info">Info about the RPC that can be used to get details about the player that just disconnected</param>
        [PunRPC]
        public void FreeChair(int chairIdx, PhotonMessageInfo info)
        {
            if (info.Sender.IsMasterClient)
            {
                FreeChair(chairIdx, NetworkRoomManager.Instance.LocalPlayer);
                Debug.Log($"Master client has vacated chair {chairIdx}");

                return;
            }
        }


        /// <summary>
        /// Removes by index only: the player appears only in the log line, and freeing an empty
        /// chair changes nothing.
        /// </summary>
        public void FreeChair(int chairIdx, Player photonPlayer)
        {
            chairs.Remove(chairIdx);
            Debug.Log($"Player {photonPlayer} has vacated chair {chairIdx}");
        }

        #endregion

        public override void OnChairFreedLocal()
        {
            Debug.Log("You have freed a chair");
        }
    }
}
