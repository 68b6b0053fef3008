// Stand-in for Photon PUN 2 (Photon.Pun): PhotonNetwork as an offline room on this machine; the local player is the master client.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// PUN's entry point, working on this machine: connecting reaches the master server on the
    /// next frame (callbacks fire from the PhotonHandler's Update); as in PUN, a room is entered
    /// only when the game creates or joins one (the local player is then its only player and the
    /// master client). Instantiate creates objects locally from
    /// prefabs registered by name, RPCs and raised events reach the local player where their
    /// targets include it, and room and player properties are kept.
    /// </summary>
    public static class PhotonNetwork
    {
        public const int MAX_VIEW_IDS = 1000;

        public const string PunVersion = "2.x (stand-in)";

        private static readonly Dictionary<int, PhotonView> photonViewList = new Dictionary<int, PhotonView>();
        private static int lastUsedViewSubId;
        private static int lastUsedViewSubIdStatic;
        private static bool offlineMode;
        private static IPunPrefabPool prefabPool;
        private static ServerSettings serverSettings;
        private static string gameVersion;
        private static int sendRate = 30;
        private static int serializationRate = 10;

        static PhotonNetwork()
        {
            NetworkingClient = CreateClient();
            Engine.Resetting += ForgetEverything;
        }

        private static LoadBalancingClient CreateClient()
        {
            LoadBalancingClient client = new LoadBalancingClient();
            client.Enqueued = PhotonHandler.EnsureExists;
            client.AddCallbackTarget(new RoomCleanup());
            return client;
        }

        /// <summary>On Engine.Reset: a fresh, disconnected client with no views, as after a restart.</summary>
        private static void ForgetEverything()
        {
            NetworkingClient = CreateClient();
            photonViewList.Clear();
            lastUsedViewSubId = 0;
            lastUsedViewSubIdStatic = 0;
            offlineMode = false;
            prefabPool = null;
            serverSettings = null;
            gameVersion = null;
            sendRate = 30;
            serializationRate = 10;
            IsMessageQueueRunning = true;
            LoadedLevelName = null;
            LevelLoadingProgress = 0f;
        }

        /// <summary>The client that PUN drives.</summary>
        public static LoadBalancingClient NetworkingClient { get; private set; }

        public static ServerSettings PhotonServerSettings
        {
            // This stub creates a fresh default ServerSettings on first read instead of loading
            // the project's PhotonServerSettings asset from Resources as PUN does, so
            // ConnectUsingSettings never sees app settings or StartInOfflineMode configured in
            // that asset.
            get
            {
                if (serverSettings == null)
                {
                    serverSettings = ScriptableObject.CreateInstance<ServerSettings>();
                }
                return serverSettings;
            }
        }

        public static string GameVersion
        {
            get { return gameVersion; }
            set
            {
                gameVersion = value;
                NetworkingClient.AppVersion = value;
            }
        }

        public static string AppVersion => NetworkingClient.AppVersion;

        public static PunLogLevel LogLevel = PunLogLevel.ErrorsOnly;

        public static bool EnableCloseConnection = false;

        public static bool UseRpcMonoBehaviourCache;

        public static bool RunRpcCoroutines = true;

        public static bool AutomaticallySyncScene;

        public static bool IsMessageQueueRunning = true;

        public static float KeepAliveInBackground = 60;

        public static float LevelLoadingProgress { get; private set; }

        /// <summary>The level last handed to LoadLevel.</summary>
        public static string LoadedLevelName { get; private set; }

        public static string BestRegionSummaryInPreferences { get; set; }

        public static int SendRate
        {
            get { return sendRate; }
            set
            {
                sendRate = value;
                if (serializationRate > value)
                {
                    serializationRate = value;
                }
            }
        }

        public static int SerializationRate
        {
            get { return serializationRate; }
            set { serializationRate = value; }
        }

        /// <summary>Milliseconds of server time: on this machine, the engine's clock.</summary>
        public static int ServerTimestamp => (int)(long)(UnityEngine.Time.realtimeSinceStartupAsDouble * 1000.0);

        /// <summary>Seconds of server time, from ServerTimestamp.</summary>
        public static double Time => (uint)ServerTimestamp / 1000.0;

        public static bool OfflineMode
        {
            get { return offlineMode; }
            set
            {
                if (value == offlineMode)
                {
                    return;
                }
                if (value && IsConnected)
                {
                    Debug.LogError("Can't start OFFLINE mode while connected!");
                    return;
                }
                offlineMode = value;
                if (value)
                {
                    // As in PUN, offline mode is on the master server at once (OnConnectedToMaster
                    // fires before the setter returns).
                    NetworkingClient.ConnectToMasterServer();
                    NetworkingClient.Service();
                }
                else
                {
                    NetworkingClient.Disconnect();
                }
            }
        }

        public static AuthenticationValues AuthValues
        {
            get { return NetworkingClient.AuthValues; }
            set { NetworkingClient.AuthValues = value; }
        }

        public static string NickName
        {
            get { return NetworkingClient.NickName; }
            set { NetworkingClient.NickName = value; }
        }

        public static ClientState NetworkClientState => NetworkingClient.State;

        public static ServerConnection Server => NetworkingClient.Server;

        public static bool IsConnected => NetworkingClient.IsConnected;

        public static bool IsConnectedAndReady => NetworkingClient.IsConnectedAndReady;

        public static string CloudRegion => IsConnected ? NetworkingClient.CloudRegion : null;

        public static string CurrentCluster => NetworkingClient.CurrentCluster;

        public static bool InLobby => NetworkingClient.InLobby;

        public static TypedLobby CurrentLobby => NetworkingClient.CurrentLobby;

        public static bool InRoom => NetworkingClient.InRoom;

        public static Room CurrentRoom => NetworkingClient.CurrentRoom;

        public static Player LocalPlayer => NetworkingClient.LocalPlayer;

        public static Player MasterClient => CurrentRoom?.GetPlayer(CurrentRoom.MasterClientId);

        public static bool IsMasterClient => offlineMode || (CurrentRoom != null && CurrentRoom.MasterClientId == LocalPlayer.ActorNumber);

        public static Player[] PlayerList => CurrentRoom == null ? new Player[0] : CurrentRoom.Players.Values.OrderBy(p => p.ActorNumber).ToArray();

        public static Player[] PlayerListOthers => PlayerList.Where(p => !p.IsLocal).ToArray();

        public static int CountOfPlayersOnMaster => NetworkingClient.PlayersOnMasterCount;

        public static int CountOfPlayersInRooms => NetworkingClient.PlayersInRoomsCount;

        public static int CountOfPlayers => NetworkingClient.PlayersInRoomsCount + NetworkingClient.PlayersOnMasterCount;

        public static int CountOfRooms => NetworkingClient.RoomsCount;

        /// <summary>
        /// In this stub this is a plain flag that changes nothing, whereas PUN's property turns the
        /// peer's traffic statistics on or off.
        /// </summary>
        public static bool NetworkStatisticsEnabled { get; set; }

        /// <summary>
        /// This stub always gives 0, whereas PUN reports how many reliable commands the peer had to
        /// resend.
        /// </summary>
        public static int ResentReliableCommands => 0;

        public static IPunPrefabPool PrefabPool
        {
            get { return prefabPool ?? (prefabPool = new DefaultPool()); }
            set { prefabPool = value; }
        }

        public static int ViewCount => photonViewList.Count;

        public static PhotonView[] PhotonViews => photonViewList.Values.ToArray();

        public static IEnumerable<PhotonView> PhotonViewCollection => photonViewList.Values;

        public static int GetPing()
        {
            return NetworkingClient.LoadBalancingPeer.RoundTripTime;
        }

        /// <summary>
        /// This stub's body is empty, whereas PUN asks the server for its time so that
        /// ServerTimestamp can be corrected.
        /// </summary>
        public static void FetchServerTimestamp()
        {
        }

        /// <summary>
        /// This stub's body is empty, whereas PUN sends the queued outgoing commands at once
        /// instead of at the next send interval.
        /// </summary>
        public static void SendAllOutgoingCommands()
        {
        }

        // ---- Connection ----

        public static bool ConnectUsingSettings()
        {
            return ConnectUsingSettings(PhotonServerSettings.AppSettings, PhotonServerSettings.StartInOfflineMode);
        }

        public static bool ConnectUsingSettings(AppSettings appSettings, bool startInOfflineMode = false)
        {
            if (startInOfflineMode)
            {
                OfflineMode = true;
                return true;
            }
            if (!string.IsNullOrEmpty(gameVersion) && appSettings != null)
            {
                appSettings.AppVersion = gameVersion;
            }
            return NetworkingClient.ConnectUsingSettings(appSettings);
        }

        public static bool ConnectToRegion(string region)
        {
            return NetworkingClient.ConnectToRegionMaster(region);
        }

        public static bool ConnectToMaster(string masterServerAddress, int port, string appID)
        {
            // This stub ignores the port argument, whereas PUN uses it for the master server
            // address it connects to.
            NetworkingClient.MasterServerAddress = masterServerAddress;
            NetworkingClient.AppId = appID;
            return NetworkingClient.ConnectToMasterServer();
        }

        public static bool ConnectToBestCloudServer()
        {
            return NetworkingClient.ConnectToNameServer();
        }

        public static bool Reconnect()
        {
            return NetworkingClient.ConnectToMasterServer();
        }

        public static void Disconnect()
        {
            offlineMode = false;
            NetworkingClient.Disconnect();
        }

        // ---- Lobby and rooms ----

        public static bool JoinLobby()
        {
            return JoinLobby(null);
        }

        public static bool JoinLobby(TypedLobby typedLobby)
        {
            return NetworkingClient.OpJoinLobby(typedLobby);
        }

        public static bool LeaveLobby()
        {
            return NetworkingClient.OpLeaveLobby();
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null, TypedLobby typedLobby = null, string[] expectedUsers = null)
        {
            return NetworkingClient.OpCreateRoom(new EnterRoomParams { RoomName = roomName, RoomOptions = roomOptions, Lobby = typedLobby, ExpectedUsers = expectedUsers });
        }

        public static bool JoinRoom(string roomName, string[] expectedUsers = null)
        {
            return NetworkingClient.OpJoinRoom(new EnterRoomParams { RoomName = roomName, ExpectedUsers = expectedUsers });
        }

        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            if (string.IsNullOrEmpty(roomName))
            {
                Debug.LogError("JoinOrCreateRoom failed. A room name is required. If you don't know one, how will you join?");
                return false;
            }
            return NetworkingClient.OpJoinOrCreateRoom(new EnterRoomParams { RoomName = roomName, RoomOptions = roomOptions, Lobby = typedLobby, ExpectedUsers = expectedUsers });
        }

        public static bool JoinRandomRoom()
        {
            return JoinRandomRoom(null, 0);
        }

        public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, int expectedMaxPlayers)
        {
            return JoinRandomRoom(expectedCustomRoomProperties, expectedMaxPlayers, MatchmakingMode.FillRoom, null, null);
        }

        public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, int expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
        {
            return NetworkingClient.OpJoinRandomRoom(new OpJoinRandomRoomParams
            {
                ExpectedCustomRoomProperties = expectedCustomRoomProperties,
                ExpectedMaxPlayers = expectedMaxPlayers,
                MatchingType = matchingType,
                TypedLobby = typedLobby,
                SqlLobbyFilter = sqlLobbyFilter,
                ExpectedUsers = expectedUsers
            });
        }

        public static bool JoinRandomOrCreateRoom(Hashtable expectedCustomRoomProperties = null, int expectedMaxPlayers = 0, MatchmakingMode matchingType = MatchmakingMode.FillRoom, TypedLobby typedLobby = null, string sqlLobbyFilter = null, string roomName = null, RoomOptions roomOptions = null, string[] expectedUsers = null)
        {
            return NetworkingClient.OpJoinRandomOrCreateRoom(
                new OpJoinRandomRoomParams { ExpectedCustomRoomProperties = expectedCustomRoomProperties, ExpectedMaxPlayers = expectedMaxPlayers, MatchingType = matchingType, TypedLobby = typedLobby, SqlLobbyFilter = sqlLobbyFilter },
                new EnterRoomParams { RoomName = roomName, RoomOptions = roomOptions, Lobby = typedLobby, ExpectedUsers = expectedUsers });
        }

        public static bool RejoinRoom(string roomName)
        {
            return NetworkingClient.OpRejoinRoom(roomName);
        }

        public static bool ReconnectAndRejoin()
        {
            // This stub always returns false without trying anything, whereas PUN reconnects to
            // the last game server and rejoins the room it was in.
            return false;
        }

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            return NetworkingClient.OpLeaveRoom(becomeInactive);
        }

        public static bool FindFriends(string[] friendsToFind)
        {
            return NetworkingClient.OpFindFriends(friendsToFind);
        }

        public static bool SetMasterClient(Player masterClientPlayer)
        {
            return CurrentRoom != null && CurrentRoom.SetMasterClient(masterClientPlayer);
        }

        public static bool SetPlayerCustomProperties(Hashtable customProperties)
        {
            if (customProperties == null)
            {
                customProperties = new Hashtable();
                foreach (object key in LocalPlayer.CustomProperties.Keys.ToArray())
                {
                    customProperties[key] = null;
                }
            }
            return LocalPlayer.SetCustomProperties(customProperties);
        }

        public static void RemovePlayerCustomProperties(string[] customPropertiesToDelete)
        {
            if (customPropertiesToDelete == null || customPropertiesToDelete.Length == 0)
            {
                LocalPlayer.CustomProperties = new Hashtable();
                return;
            }
            foreach (string key in customPropertiesToDelete)
            {
                LocalPlayer.CustomProperties.Remove(key);
            }
        }

        /// <summary>
        /// Asks a player to leave the room. Only the master client may, and the local player is
        /// not kicked by itself; no other player is on this machine.
        /// </summary>
        public static bool CloseConnection(Player kickPlayer)
        {
            if (!IsMasterClient)
            {
                Debug.LogError("CloseConnection: Only the masterclient can kick another player.");
                return false;
            }
            if (kickPlayer == null)
            {
                Debug.LogError("CloseConnection: No such player connected!");
                return false;
            }
            if (kickPlayer.IsLocal)
            {
                Debug.LogWarning("CloseConnection: the local player is not kicked by itself.");
                return false;
            }
            // For any other player this stub still returns false and sends nothing, whereas PUN
            // sends that player an event asking its client to disconnect.
            return false;
        }

        /// <summary>Loads a level through the engine stand-in's SceneManager, where it has one; the name is kept.</summary>
        public static void LoadLevel(string levelName)
        {
            // This stub loads synchronously and ignores AutomaticallySyncScene and
            // IsMessageQueueRunning. PUN loads through SceneManager.LoadSceneAsync and pauses the
            // message queue while loading. With AutomaticallySyncScene on, PUN's master client
            // also stores the level in the room properties so the other players load it too.
            LoadedLevelName = levelName;
            HandToSceneManager(levelName, typeof(string));
        }

        public static void LoadLevel(int levelNumber)
        {
            LoadedLevelName = levelNumber.ToString();
            HandToSceneManager(levelNumber, typeof(int));
        }

        private static void HandToSceneManager(object level, Type argumentType)
        {
            LevelLoadingProgress = 0f;
            Type sceneManager = typeof(GameObject).Assembly.GetType("UnityEngine.SceneManagement.SceneManager");
            System.Reflection.MethodInfo load = sceneManager?.GetMethod("LoadScene", new[] { argumentType });
            if (load == null)
            {
                Debug.LogWarning("PhotonNetwork.LoadLevel(" + level + "): no SceneManager to load it; the level is only recorded.");
            }
            else
            {
                load.Invoke(null, new[] { level });
            }
            // In this stub the progress jumps from 0 to 1 within the same call, whereas in PUN it
            // follows the asynchronous load as it runs.
            LevelLoadingProgress = 1f;
        }

        // ---- Callbacks ----

        public static void AddCallbackTarget(object target)
        {
            if (target is PhotonView)
            {
                return;
            }
            NetworkingClient.AddCallbackTarget(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            if (target is PhotonView)
            {
                return;
            }
            NetworkingClient.RemoveCallbackTarget(target);
        }

        // ---- Events ----

        /// <summary>
        /// Raises an event in the room: it reaches EventReceived and the IOnEventCallback targets
        /// when its receivers include the local player (All, MasterClient, or target actors naming
        /// it); Others reach no one.
        /// </summary>
        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            return NetworkingClient.OpRaiseEvent(eventCode, eventContent, raiseEventOptions, sendOptions);
        }

        public static void SetInterestGroups(byte group, bool enabled)
        {
            if (enabled)
            {
                NetworkingClient.OpChangeGroups(null, new[] { group });
            }
            else
            {
                NetworkingClient.OpChangeGroups(new[] { group }, null);
            }
        }

        public static void SetInterestGroups(byte[] disableGroups, byte[] enableGroups)
        {
            NetworkingClient.OpChangeGroups(disableGroups, enableGroups);
        }

        // ---- RPCs ----

        internal static void RpcInternal(PhotonView view, string methodName, RpcTarget? target, Player targetPlayer, object[] parameters)
        {
            if (view == null)
            {
                Debug.LogError("RPC \"" + methodName + "\" was called on a null PhotonView.");
                return;
            }
            if (CurrentRoom == null)
            {
                Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
                return;
            }
            bool reachesLocal;
            if (targetPlayer != null)
            {
                reachesLocal = targetPlayer.IsLocal;
            }
            else
            {
                switch (target)
                {
                    case RpcTarget.All:
                    // In this stub buffered targets just run once on the local player and nothing
                    // is stored, whereas PUN keeps buffered RPCs on the server for players who
                    // join later.
                    case RpcTarget.AllBuffered:
                    case RpcTarget.AllViaServer:
                    case RpcTarget.AllBufferedViaServer:
                        reachesLocal = true;
                        break;
                    case RpcTarget.MasterClient:
                        reachesLocal = IsMasterClient;
                        break;
                    default:
                        reachesLocal = false;
                        break;
                }
            }
            if (reachesLocal)
            {
                view.ExecuteRpc(methodName, parameters, new PhotonMessageInfo(LocalPlayer, ServerTimestamp, view));
            }
        }

        // ---- Views ----

        internal static void RegisterPhotonView(PhotonView view)
        {
            if (view.ViewID == 0)
            {
                return;
            }
            if (photonViewList.TryGetValue(view.ViewID, out PhotonView existing) && existing != null && existing != view)
            {
                Debug.LogError("PhotonView ID duplicate found: " + view.ViewID + ". New: " + view + " old: " + existing + ". The new one replaces the old.");
            }
            photonViewList[view.ViewID] = view;
        }

        internal static void UnregisterPhotonView(PhotonView view)
        {
            if (view.ViewID != 0 && photonViewList.TryGetValue(view.ViewID, out PhotonView existing) && ReferenceEquals(existing, view))
            {
                photonViewList.Remove(view.ViewID);
            }
        }

        public static PhotonView GetPhotonView(int viewID)
        {
            if (photonViewList.TryGetValue(viewID, out PhotonView view))
            {
                if (view != null)
                {
                    return view;
                }
                photonViewList.Remove(viewID);
            }
            return null;
        }

        /// <summary>Takes the view out of the view list, without destroying anything.</summary>
        public static bool LocalCleanPhotonView(PhotonView view)
        {
            if (view == null || !photonViewList.TryGetValue(view.ViewID, out PhotonView existing) || !ReferenceEquals(existing, view))
            {
                return false;
            }
            return photonViewList.Remove(view.ViewID);
        }

        public static int AllocateViewID(bool roomObject)
        {
            if (roomObject && !IsMasterClient)
            {
                Debug.LogError("Only the Master Client can AllocateViewID() for room objects.");
                return 0;
            }
            return AllocateViewID(roomObject ? 0 : LocalPlayer.ActorNumber);
        }

        /// <summary>A view id of this actor's range (actor * 1000 + n) that no registered view uses.</summary>
        public static int AllocateViewID(int ownerId)
        {
            bool room = ownerId == 0;
            int subId = room ? lastUsedViewSubIdStatic : lastUsedViewSubId;
            int offset = ownerId * MAX_VIEW_IDS;
            for (int i = 1; i < MAX_VIEW_IDS; i++)
            {
                subId = (subId + 1) % MAX_VIEW_IDS;
                if (subId == 0)
                {
                    continue;
                }
                int viewId = subId + offset;
                if (!photonViewList.ContainsKey(viewId))
                {
                    if (room)
                    {
                        lastUsedViewSubIdStatic = subId;
                    }
                    else
                    {
                        lastUsedViewSubId = subId;
                    }
                    return viewId;
                }
            }
            throw new Exception("AllocateViewID() failed. Actor " + ownerId + " is out of view ids; all are in use.");
        }

        public static bool AllocateViewID(PhotonView view)
        {
            if (view.ViewID != 0)
            {
                Debug.LogError("AllocateViewID() can't be used for PhotonViews that already have a viewID. This view is: " + view);
                return false;
            }
            view.ViewID = AllocateViewID(LocalPlayer.ActorNumber);
            view.OwnerActorNr = LocalPlayer.ActorNumber;
            return true;
        }

        public static bool AllocateRoomViewID(PhotonView view)
        {
            if (!IsMasterClient)
            {
                Debug.LogError("Only the Master Client can AllocateRoomViewID(). Check PhotonNetwork.IsMasterClient!");
                return false;
            }
            if (view.ViewID != 0)
            {
                Debug.LogError("AllocateRoomViewID() can't be used for PhotonViews that already have a viewID. This view is: " + view);
                return false;
            }
            view.ViewID = AllocateViewID(0);
            view.OwnerActorNr = 0;
            return true;
        }

        // ---- Instantiate and Destroy ----

        /// <summary>
        /// Creates the prefab registered under this name (PrefabPool) at the position, owned by
        /// the local player: its views get fresh ids and the data, then it is activated and its
        /// IPunInstantiateMagicCallback components are called.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (CurrentRoom == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects when in a room. This client is not in a room (" + NetworkClientState + ").");
                return null;
            }
            return NetworkInstantiate(prefabName, position, rotation, group, data, LocalPlayer.ActorNumber);
        }

        /// <summary>Instantiate for a room object: owned by the room, controlled by the master client.</summary>
        public static GameObject InstantiateRoomObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (CurrentRoom == null)
            {
                Debug.LogError("PhotonNetwork.InstantiateRoomObject() can only instantiate objects when in a room.");
                return null;
            }
            if (!IsMasterClient)
            {
                Debug.LogError("PhotonNetwork.InstantiateRoomObject() can only be called by the Master Client.");
                return null;
            }
            return NetworkInstantiate(prefabName, position, rotation, group, data, 0);
        }

        [Obsolete("Renamed. Use InstantiateRoomObject instead")]
        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            return InstantiateRoomObject(prefabName, position, rotation, group, data);
        }

        private static GameObject NetworkInstantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data, int ownerActor)
        {
            // This stub creates the object on this machine only, whereas PUN also raises an
            // instantiation event so that every player in the room creates the same object.
            GameObject go = PrefabPool.Instantiate(prefabName, position, rotation);
            if (go == null)
            {
                Debug.LogError("Failed to network-Instantiate: " + prefabName);
                return null;
            }
            PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
            if (views.Length == 0)
            {
                Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects with a PhotonView component. This prefab does not have one: " + prefabName);
                PrefabPool.Destroy(go);
                return null;
            }
            int instantiationId = 0;
            foreach (PhotonView view in views)
            {
                view.ViewID = 0;
                view.ViewID = AllocateViewID(ownerActor);
                if (instantiationId == 0)
                {
                    instantiationId = view.ViewID;
                }
                view.InstantiationId = instantiationId;
                view.InstantiationData = data;
                view.isRuntimeInstantiated = true;
                view.Group = group;
                view.OwnerActorNr = ownerActor;
            }
            go.SetActive(true);
            PhotonMessageInfo info = new PhotonMessageInfo(LocalPlayer, ServerTimestamp, views[0]);
            foreach (IPunInstantiateMagicCallback callback in go.GetComponents<IPunInstantiateMagicCallback>())
            {
                callback.OnPhotonInstantiate(info);
            }
            return go;
        }

        public static void Destroy(PhotonView targetView)
        {
            if (targetView == null)
            {
                Debug.LogError("Destroy(targetPhotonView) failed, cause targetPhotonView is null.");
                return;
            }
            RemoveNetworkedObject(targetView.gameObject);
        }

        public static void Destroy(GameObject targetGo)
        {
            RemoveNetworkedObject(targetGo);
        }

        public static void DestroyPlayerObjects(Player targetPlayer)
        {
            if (targetPlayer != null)
            {
                DestroyPlayerObjects(targetPlayer.ActorNumber);
            }
        }

        public static void DestroyPlayerObjects(int targetPlayerId)
        {
            foreach (GameObject go in photonViewList.Values.Where(v => v != null && v.OwnerActorNr == targetPlayerId).Select(v => v.gameObject).Distinct().ToArray())
            {
                RemoveNetworkedObject(go);
            }
        }

        public static void DestroyAll()
        {
            foreach (GameObject go in photonViewList.Values.Where(v => v != null && v.isRuntimeInstantiated).Select(v => v.gameObject).Distinct().ToArray())
            {
                RemoveNetworkedObject(go);
            }
        }

        /// <summary>Destroys the objects instantiated at runtime as room objects.</summary>
        public static void RemoveAllRuntimeSceneViews()
        {
            foreach (GameObject go in photonViewList.Values.Where(v => v != null && v.isRuntimeInstantiated && v.IsRoomView).Select(v => v.gameObject).Distinct().ToArray())
            {
                RemoveNetworkedObject(go);
            }
        }

        private static void RemoveNetworkedObject(GameObject go)
        {
            if (go == null)
            {
                Debug.LogError("Failed to 'network-remove' GameObject because it's null.");
                return;
            }
            PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
            if (views.Length == 0)
            {
                Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + go);
                return;
            }
            PhotonView root = views[0];
            if (!root.IsMine && !IsMasterClient)
            {
                Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor MasterClient taking over for owner who left: " + root);
                return;
            }
            foreach (PhotonView view in views)
            {
                foreach (IOnPhotonViewPreNetDestroy callback in view.ViewCallbacks<IOnPhotonViewPreNetDestroy>())
                {
                    callback.OnPreNetDestroy(root);
                }
            }
            foreach (PhotonView view in views)
            {
                UnregisterPhotonView(view);
            }
            if (root.isRuntimeInstantiated)
            {
                PrefabPool.Destroy(go);
            }
            else
            {
                UnityEngine.Object.Destroy(go);
            }
        }

        /// <summary>Leaving a room destroys what was instantiated in it, as PUN does.</summary>
        private sealed class RoomCleanup : IMatchmakingCallbacks
        {
            public void OnLeftRoom()
            {
                foreach (GameObject go in photonViewList.Values.Where(v => v != null && v.isRuntimeInstantiated).Select(v => v.gameObject).Distinct().ToArray())
                {
                    foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
                    {
                        UnregisterPhotonView(view);
                    }
                    PrefabPool.Destroy(go);
                }
                lastUsedViewSubId = 0;
                lastUsedViewSubIdStatic = 0;
            }

            public void OnFriendListUpdate(List<FriendInfo> friendList)
            {
            }

            public void OnCreatedRoom()
            {
            }

            public void OnCreateRoomFailed(short returnCode, string message)
            {
            }

            public void OnJoinedRoom()
            {
            }

            public void OnJoinRoomFailed(short returnCode, string message)
            {
            }

            public void OnJoinRandomFailed(short returnCode, string message)
            {
            }
        }
    }

    /// <summary>PUN's GameObject helpers.</summary>
    public static class PunExtensions
    {
        public static PhotonView GetPhotonView(this GameObject go)
        {
            return go.GetComponent<PhotonView>();
        }

        public static PhotonView[] GetPhotonViewsInChildren(this GameObject go)
        {
            return go.GetComponentsInChildren<PhotonView>(true);
        }

        public static bool AlmostEquals(this Vector3 target, Vector3 second, float sqrMagnitudePrecision)
        {
            return (target - second).sqrMagnitude < sqrMagnitudePrecision;
        }

        public static bool AlmostEquals(this Vector2 target, Vector2 second, float sqrMagnitudePrecision)
        {
            return (target - second).sqrMagnitude < sqrMagnitudePrecision;
        }

        public static bool AlmostEquals(this Quaternion target, Quaternion second, float maxAngle)
        {
            return Quaternion.Angle(target, second) < maxAngle;
        }

        public static bool AlmostEquals(this float target, float second, float floatDiff)
        {
            return Mathf.Abs(target - second) < floatDiff;
        }
    }
}
