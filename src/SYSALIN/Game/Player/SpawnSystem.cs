/*
 * Coordinates player spawning into clone tubes through the master client. A client's RequestSpawn
 * reaches ReceiveSpawnRequest on the master, which either spawns at the lowest-indexed free tube
 * or tells the client it is queued and adds it to playersQueuedToSpawn; a repeating scheduler
 * event then serves the oldest queued player whenever a tube frees. A remote player receives only
 * the tube index and instantiates its own networked character, while the master spawns its own
 * directly. A PLAYER_SPAWN Photon event later finishes character setup, UI attachment and
 * rotation, and every room change raises OnPlayerCountUpdated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using UnityEngine;
using ResourceAssets;
using SYSALIN.Network;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using ThirdPersonController = Opsive.UltimateCharacterController.ThirdPersonController;

namespace SYSALIN.Game.Player
{
    public class SpawnSystem : MonoBehaviourPun, IOnEventCallback, IInRoomCallbacks
    {
        public enum SpawnStatus
        {
            None = 0,
            Queued,
            Declined
        }

        public static SpawnSystem Instance { get; set; }

        public Action OnPlayerCountUpdated;

        public const float TRY_SPAWN_INTERVAL = 1.0f;
        public const float SPAWN_FROM_QUEUE_INTERVAL = 0.5f;

        public List<PhotonView> Players = new();
        public RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.MasterClient,
            Flags = new WebFlags(1) // set event's ttl flag to 1 ( it successfully destroys PUN prefabs after owner's leave )
        };
        public SendOptions reliableSendOption = new SendOptions { Reliability = true };
        public List<CloneTube> clonetubes;
        [NonSerialized] public bool CharactersLoaded;
        /// <summary>
        /// Written only by SendSpawnStatus: Queued after NotifyQueuedPlayer, and None on the
        /// machine that ran SpawnPlayer.
        /// </summary>
        public SpawnStatus LastResponseStatus = SpawnStatus.None;
        public Queue<Photon.Realtime.Player> playersQueuedToSpawn = new();
        public RepeatEventScheduler.RepeatEventHandle spawningFromQueueHandle;
        public bool spawnRequestedLocally = false;

        /// <summary>
        /// Appends without checking for duplicates, and creates the list on first use.
        /// </summary>
        public void RegisterCloneTubes(List<CloneTube> cts) {
            clonetubes ??= new();

            foreach (CloneTube ct in cts) {
                clonetubes.Add(ct);
            }
        }

        public void ClearCloneTubes() {
            clonetubes.Clear();
        }

        /// <summary>
        /// A second instance logs an error and destroys its own component, so only the first
        /// registers the queue check.
        /// </summary>
        public void Awake()
        {
            if (Instance != null)
            {
                Debug.LogError("More than one SpawnSystem");
                DestroyImmediate(this);
                return;
            }

            Instance = this;

            // Registers CheckSpawningFromQueue as a repeating event with the scene's scheduler, so
            // queued players are retried without a new request.
            spawningFromQueueHandle = SceneRoutineRunner.Instance.SIO_Scheduler.CreateEvent(
                new RepeatEventScheduler.RepeatEventSettings(
                    0.5f,
                    0.5f,
                    "CheckSpawningFromQueue",
                    false,
                    true),
                CheckSpawningFromQueue,
                true
            );

            // Keeps the system, and with it the spawn queue, alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        // Called by clients to request spawning, sends them to the clonetubes
        public void RequestSpawn() {
            spawnRequestedLocally = true;
            photonView.RPC(nameof(ReceiveSpawnRequest), RpcTarget.MasterClient);
        }

        [PunRPC] // Called by master to handle spawn requests sent from clients (or itself)
        public void ReceiveSpawnRequest(PhotonMessageInfo info) {
            // A request without a sender cannot be answered or queued.
            if (info.Sender == null) {
                return;
            }

            CloneTube availableTube = GetNextFreeCloneTube();

            if (availableTube != null) {
                TrySpawnPlayer(info.Sender);
                return;
            }

            photonView.RPC(nameof(NotifyQueuedPlayer), info.Sender);
            // Requests are served in arrival order, since CheckSpawningFromQueue always dequeues
            // the oldest.
            playersQueuedToSpawn.Enqueue(info.Sender!);
        }

        [PunRPC] // Receiving end of queue, alerts the client and sends them back to the input selection screen
        public void NotifyQueuedPlayer(PhotonMessageInfo info) {
            Debug.LogWarning($"Queued Player");
            if (info.photonView.IsMine) {
                SendSpawnStatus((byte)SpawnStatus.Queued);
            }
        }

        // Sends the specified player to their assigned clonetube
        public void TrySpawnPlayer(Photon.Realtime.Player player) {
            // Checks again for a free tube, so the call does nothing when all tubes are occupied.
            CloneTube availableTube = GetNextFreeCloneTube();

            if (availableTube is null) {
                return;
            }

            SpawnPlayer(player, availableTube);
        }

        // Validates room state, sees if any players are queued and waiting, then initiate a spawn
        public void CheckSpawningFromQueue() {
            // Serves at most one queued player per tick, and only when a tube is free, so no
            // player is dequeued without a tube for it.
            if (playersQueuedToSpawn.Count == 0) {
                return;
            }

            CloneTube availableTube = GetNextFreeCloneTube();

            if (availableTube is null) {
                return;
            }

            TrySpawnPlayer(playersQueuedToSpawn.Dequeue());
        }

        [PunRPC] // Supposed to be used to inform the client of their status
        public void SendSpawnStatus(byte spawnStatus) {
            LastResponseStatus = (SpawnStatus)spawnStatus;
        }

        // Node method that runs on the client's computer to get and initialize their character
        public void RespawnPlayerInternal(Photon.Realtime.Player sender, CloneTube tube) {
            // Only the local player instantiates, so each character is created and owned by its
            // own client; the user ID travels as instantiation data.
            if (!sender.IsLocal) {
                return;
            }

            var go = PhotonNetwork.Instantiate(Config.PLAYER_CHARACTER_PREFAB_PATH, tube.GetSpawnPosition(), tube.GetSpawnRotation(), 0, new object[]{PhotonNetwork.LocalPlayer.UserId});
        }

        // Forces a respawn/spawn of the specified player into his assigned clonetube
        [PunRPC]
        public void RespawnPlayer(int clonetubeIndex)
        {
            // The index must match a tube registered on this client, because a null tube is passed
            // on and used for the spawn position.
            var tube = clonetubes
                .Where(t => t.tubeIndex == clonetubeIndex)
                .FirstOrDefault();

            RespawnPlayerInternal(PhotonNetwork.LocalPlayer, tube);
        }

        // Runs on the master, sends an invocation to the client to activate their assigned clonetube
        public void SpawnPlayer(Photon.Realtime.Player sender, CloneTube tube)
        {
            if (!sender.IsLocal)
            {
                photonView.RPC(nameof(RespawnPlayer), sender, tube.tubeIndex);
            }
            else
            {
                // The target player is the master client for now, so we do not need to RPC the entire room
                RespawnPlayerInternal(PhotonNetwork.LocalPlayer, tube);
            }

            // Called directly rather than as an RPC, so only this machine's LastResponseStatus
            // becomes None.
            SendSpawnStatus((byte)SpawnStatus.None);
        }

        public void OnEvent(EventData photonEvent)
        {
            // Every Photon event reaches this callback; only those carrying a GameEvent are the
            // spawn system's.
            var eventCode = (GameEventSystem.EventCode)photonEvent.Code;
            if (!(photonEvent.CustomData is GameEventSystem.GameEvent gameEvent))
                return;

            var localEvent = new GameEventSystem.GameEvent
            {
                E = gameEvent.E,
                O = gameEvent.O
            };

            switch (eventCode)
            {
                case GameEventSystem.EventCode.PLAYER_SPAWN:
                    // PLAYER_DESPAWN is recognised but needs no work here; other codes are only
                    // logged.
                    InitializeCharacter(photonEvent);
                    break;
                case GameEventSystem.EventCode.PLAYER_DESPAWN:
                    break;
                default:
                    Debug.Log($"SpawnSystem Unknown event {eventCode}");
                    break;
            }
        }

        public CloneTube GetNextFreeCloneTube()
        {
            // Picks the free tube with the lowest index; for example, tubes indexed 2, 0 and 1
            // with 0 occupied yield tube 1, and all occupied yields null.
            var tubes = clonetubes.OrderBy(t => t.tubeIndex).ToList();

            for (int i = 0; i < tubes.Count; i++)
            {
                if (! tubes[i].IsOccupied)
                {
                    return tubes[i];
                }
            }

            return null;
        }

        public void InitializeCharacter(EventData photonEvent)
        {
            var localEvent = (GameEventSystem.GameEvent)photonEvent.CustomData;
            // The spawned object is kept on the local player so that DestroyLocalCharacter can
            // find and remove it later.
            PhotonNetwork.LocalPlayer.TagObject = localEvent.O;
            Component cTemp = (Component)localEvent.O;
            Character temp = cTemp.GetComponent<Character>();
            // The character resolves its Player by a scene-wide search that returns the first
            // Player found.
            temp.GetPlayer = () => { return FindObjectOfType<Player>(); };
            temp.Setup();
            UIPanelManager.Instance.AttachToCharacter(temp);

            // When present, E carries the spawning tube's index, which must match a registered
            // tube for its rotation to be read.
            if (localEvent.E != null)
            {
                var id = (int)localEvent.E;

                var spawningTube = clonetubes
                    .Where(t => t.tubeIndex == id)
                    .FirstOrDefault();

                StartCoroutine(DelayedLockRotation(
                    temp.gameObject,
                    spawningTube.GetSpawnRotation()
                ));
            }

            // Hangar models are removed once a character exists.
            Destroy(GameObject.FindWithTag("hangar_models"));

            GameEventSystem.PlayerSpawningCompletedEvent();
        }

        public IEnumerator DelayedLockRotation(GameObject character, Quaternion rotation)
        {
            // The locomotion component's rotation is set only after a half-second wait, and the UI
            // panel manager is reactivated afterwards.
            yield return new WaitForSeconds(0.5f);
            var chrCons = character.GetComponent<ThirdPersonController.Character.UltimateCharacterLocomotion>();
            chrCons.RotateTowards(rotation, animatorRotation: true, immediateRelativeToZero: true);
            chrCons.LookForward(rotation * Vector3.forward, true);
            chrCons.SetRotation(Quaternion.identity);

            UIPanelManager.Instance.gameObject.SetActive(true);
        }

        public void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        /// <summary>
        /// Photon callbacks are added while enabled and removed on disable or destroy, so a
        /// disabled system ignores events.
        /// </summary>
        public void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
            OnPlayerCountUpdated?.Invoke();
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
            OnPlayerCountUpdated?.Invoke();
        }

        public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            OnPlayerCountUpdated?.Invoke();
        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
        {
            OnPlayerCountUpdated?.Invoke();
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
            OnPlayerCountUpdated?.Invoke();
        }

        /// <summary>
        /// Removes the local player's character from the room; the player can then spawn again.
        /// </summary>
        public void DestroyLocalCharacter()
        {
            // The null check also catches a Unity object already destroyed, which still passes the
            // type test.
            if (PhotonNetwork.LocalPlayer.TagObject is Component character && character != null)
            {
                PhotonNetwork.Destroy(character.gameObject);
            }
            PhotonNetwork.LocalPlayer.TagObject = null;
        }
    }
}
