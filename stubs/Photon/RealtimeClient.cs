// Stand-in for Photon Realtime (Photon.Realtime): the client, moved through connect, lobby and room on this machine; no socket is opened; the lobby lists the rooms that a test or the example says the server holds (AddServerRoom) and those that clients created, the one server's rooms that every client sees, and only those can be joined.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    /// <summary>
    /// A region: here only the one this client "connected" to, which is this machine.
    /// </summary>
    public class Region
    {
        public Region(string code, string address)
        {
            // The code is kept whole here and Cluster is never set, while Photon's Region splits a
            // code such as "eu/xyz" into Code and Cluster.
            Code = code;
            HostAndPort = address;
            Ping = int.MaxValue;
        }

        public Region(string code, int ping)
        {
            Code = code;
            Ping = ping;
        }

        public string Code { get; private set; }

        public string Cluster { get; private set; }

        public string HostAndPort { get; protected internal set; }

        public int Ping { get; set; }

        public bool WasPinged => Ping != int.MaxValue;

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool compact)
        {
            return compact ? Code : Code + ":" + Ping + "ms";
        }
    }

    /// <summary>
    /// The list of regions and their pings. On this machine it holds the one region the client
    /// connected to, reached without network (0 ms).
    /// </summary>
    public class RegionHandler
    {
        private readonly LoadBalancingClient client;

        /// <summary>
        /// The port override is ignored and the list starts empty; only the client's constructor
        /// adds a region, the one it connected to, at 0 ms. Photon fills the list from the name
        /// server's region list.
        /// </summary>
        public RegionHandler(ushort masterServerPortOverride = 0)
        {
            EnabledRegions = new List<Region>();
        }

        internal RegionHandler(LoadBalancingClient client, string regionCode) : this()
        {
            this.client = client;
            Region local = new Region(regionCode, 0);
            EnabledRegions.Add(local);
            BestRegion = local;
        }

        public List<Region> EnabledRegions { get; protected internal set; }

        public Region BestRegion { get; private set; }

        public string SummaryToCache => BestRegion == null ? null : BestRegion.Code + ";" + BestRegion.Ping + ";" + GetResults();

        public bool IsPinging { get; private set; }

        public static Type PingImplementation;

        public string GetResults()
        {
            return string.Join(", ", EnabledRegions.ConvertAll(r => r.ToString()));
        }

        /// <summary>
        /// Reports the regions' pings to the callback on the client's next dispatch.
        /// </summary>
        public bool PingMinimumOfRegions(Action<RegionHandler> onCompleteCallback, string previousSummary)
        {
            if (IsPinging)
            {
                return false;
            }
            IsPinging = true;
            // No region is pinged and previousSummary is ignored: the callback only reports the
            // one region already held. Photon pings the regions over the network, and with a
            // usable previous summary it pings just the former best region.
            Action finish = () =>
            {
                IsPinging = false;
                onCompleteCallback?.Invoke(this);
            };
            if (client != null)
            {
                client.Enqueue(finish);
            }
            else
            {
                finish();
            }
            return true;
        }
    }

    /// <summary>
    /// Authentication values handed to the server on connect; kept as given.
    /// </summary>
    public class AuthenticationValues
    {
        private CustomAuthenticationType authType = CustomAuthenticationType.None;

        public AuthenticationValues()
        {
        }

        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }

        public CustomAuthenticationType AuthType
        {
            get { return authType; }
            set { authType = value; }
        }

        public string AuthGetParameters { get; set; }

        public object AuthPostData { get; private set; }

        public object Token { get; set; }

        public string UserId { get; set; }

        public virtual void SetAuthPostData(string stringData)
        {
            AuthPostData = string.IsNullOrEmpty(stringData) ? null : stringData;
        }

        public virtual void SetAuthPostData(byte[] byteData)
        {
            AuthPostData = byteData;
        }

        public virtual void SetAuthPostData(Dictionary<string, object> dictData)
        {
            AuthPostData = dictData;
        }

        public virtual void AddAuthParameter(string key, string value)
        {
            string separator = string.IsNullOrEmpty(AuthGetParameters) ? string.Empty : "&";
            // A null value becomes an empty string here, while Photon passes it straight to
            // Uri.EscapeDataString, which throws ArgumentNullException.
            AuthGetParameters = AuthGetParameters + separator + Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? string.Empty);
        }

        public override string ToString()
        {
            return "AuthenticationValues = AuthType: " + AuthType + " UserId: " + UserId + ", GetParameters: " + AuthGetParameters;
        }
    }

    /// <summary>
    /// Connection settings (app ids, version, region, server); kept as given.
    /// </summary>
    [Serializable]
    public class AppSettings
    {
        public string AppIdRealtime;
        public string AppIdFusion;
        public string AppIdChat;
        public string AppIdVoice;
        public string AppVersion;
        public bool UseNameServer = true;
        public string FixedRegion;
        public string BestRegionSummaryFromStorage;
        public string Server;
        public int Port;
        public string ProxyServer;
        public ConnectionProtocol Protocol = ConnectionProtocol.Udp;
        public bool EnableProtocolFallback = true;
        public AuthModeOption AuthMode;
        public bool EnableLobbyStatistics;
        public DebugLevel NetworkLogging = DebugLevel.ERROR;

        public bool IsMasterServerAddress => !UseNameServer;

        public bool IsBestRegion => UseNameServer && string.IsNullOrEmpty(FixedRegion);

        public bool IsDefaultNameServer => UseNameServer && string.IsNullOrEmpty(Server);

        public AppSettings CopyTo(AppSettings target)
        {
            target.AppIdRealtime = AppIdRealtime;
            target.AppIdFusion = AppIdFusion;
            target.AppIdChat = AppIdChat;
            target.AppIdVoice = AppIdVoice;
            target.AppVersion = AppVersion;
            target.UseNameServer = UseNameServer;
            target.FixedRegion = FixedRegion;
            target.BestRegionSummaryFromStorage = BestRegionSummaryFromStorage;
            target.Server = Server;
            target.Port = Port;
            target.ProxyServer = ProxyServer;
            target.Protocol = Protocol;
            target.EnableProtocolFallback = EnableProtocolFallback;
            target.AuthMode = AuthMode;
            target.EnableLobbyStatistics = EnableLobbyStatistics;
            target.NetworkLogging = NetworkLogging;
            return target;
        }
    }

    /// <summary>Whether authentication goes encrypted.</summary>
    public enum AuthModeOption
    {
        Auth,
        AuthOnce,
        AuthOnceWss
    }

    /// <summary>
    /// The peer of a LoadBalancingClient. Nothing goes over the wire, so its traffic stays zero.
    /// </summary>
    public class LoadBalancingPeer : PhotonPeer
    {
    }

    /// <summary>
    /// Photon's client, moved through its states on this machine: connecting reaches the master
    /// server on the next dispatch (Service), a room operation enters a room of which the local
    /// player is the only player and the master client. Callbacks go to the registered targets.
    /// </summary>
    public class LoadBalancingClient
    {
        private readonly List<object> callbackTargets = new List<object>();
        private readonly Queue<Action> pending = new Queue<Action>();
        private readonly HashSet<byte> interestGroups = new HashSet<byte>();
        private bool allInterestGroups;
        private ClientState state = ClientState.PeerCreated;

        /// <summary>The one server's rooms, which every client sees, and the clients; both forgotten on Engine.Reset.</summary>
        private static readonly List<RoomInfo> serverRooms = new List<RoomInfo>();
        private static readonly List<LoadBalancingClient> clients = new List<LoadBalancingClient>();

        static LoadBalancingClient()
        {
            UnityEngine.Engine.Resetting += () =>
            {
                serverRooms.Clear();
                clients.Clear();
            };
        }

        public LoadBalancingClient(ConnectionProtocol protocol = ConnectionProtocol.Udp)
        {
            clients.Add(this);
            // The protocol argument is ignored and the peer opens no connection; Photon builds its
            // peer for the given protocol.
            LoadBalancingPeer = new LoadBalancingPeer();
            LocalPlayer = new Player(string.Empty, -1, true);
        }

        public LoadBalancingClient(string masterAddress, string appId, string gameVersion, ConnectionProtocol protocol = ConnectionProtocol.Udp) : this(protocol)
        {
            MasterServerAddress = masterAddress;
            AppId = appId;
            AppVersion = gameVersion;
        }

        public LoadBalancingPeer LoadBalancingPeer { get; private set; }

        public string AppId { get; set; }

        public string AppVersion { get; set; }

        public string MasterServerAddress { get; set; }

        public string GameServerAddress { get; private set; }

        public string NameServerHost = "ns.photonengine.io";

        public bool EnableLobbyStatistics;

        public AuthenticationValues AuthValues { get; set; }

        public AppSettings AppSettings { get; private set; } = new AppSettings();

        public string CloudRegion { get; private set; }

        public string CurrentCluster { get; private set; }

        public RegionHandler RegionHandler { get; private set; }

        public ServerConnection Server { get; private set; } = ServerConnection.NameServer;

        public DisconnectCause DisconnectedCause { get; private set; } = DisconnectCause.None;

        public Player LocalPlayer { get; private set; }

        public Room CurrentRoom { get; private set; }

        public TypedLobby CurrentLobby { get; private set; }

        public bool InLobby => state == ClientState.JoinedLobby;

        public bool InRoom => state == ClientState.Joined && CurrentRoom != null;

        public bool IsUsingNameServer => AppSettings.UseNameServer;

        public bool IsConnected => state != ClientState.PeerCreated && state != ClientState.Disconnected;

        public bool IsConnectedAndReady
        {
            get
            {
                switch (state)
                {
                    case ClientState.ConnectedToMasterServer:
                    case ClientState.JoinedLobby:
                    case ClientState.Joined:
                    case ClientState.ConnectedToGameServer:
                    case ClientState.ConnectedToNameServer:
                    case ClientState.Authenticated:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public ClientState State
        {
            get { return state; }
            set
            {
                if (state == value)
                {
                    return;
                }
                ClientState previous = state;
                state = value;
                StateChanged?.Invoke(previous, value);
            }
        }

        public string NickName
        {
            get { return LocalPlayer.NickName; }
            set { LocalPlayer.NickName = value; }
        }

        public string UserId
        {
            get { return AuthValues?.UserId; }
            set
            {
                if (AuthValues == null)
                {
                    AuthValues = new AuthenticationValues(value);
                }
                else
                {
                    AuthValues.UserId = value;
                }
                LocalPlayer.UserId = value;
            }
        }

        /// <summary>Players on the master server: the local player when connected and not in a room.</summary>
        public int PlayersOnMasterCount => IsConnected && !InRoom ? 1 : 0;

        /// <summary>Players in rooms: the local player when in a room.</summary>
        public int PlayersInRoomsCount => InRoom ? 1 : 0;

        /// <summary>Rooms on this machine: the current room, if any.</summary>
        public int RoomsCount => CurrentRoom != null ? 1 : 0;

        public event Action<ClientState, ClientState> StateChanged;

        /// <summary>Raised for every event delivered to this client; IOnEventCallback targets are on it.</summary>
        public event Action<EventData> EventReceived;

        public event Action<OperationResponse> OpResponseReceived;

        public void AddCallbackTarget(object target)
        {
            if (target == null || callbackTargets.Contains(target))
            {
                return;
            }
            callbackTargets.Add(target);
            if (target is IOnEventCallback onEvent)
            {
                EventReceived += onEvent.OnEvent;
            }
        }

        public void RemoveCallbackTarget(object target)
        {
            if (target == null || !callbackTargets.Remove(target))
            {
                return;
            }
            if (target is IOnEventCallback onEvent)
            {
                EventReceived -= onEvent.OnEvent;
            }
        }

        /// <summary>Calls the action on each registered target of type T, in registration order.</summary>
        internal void Fire<T>(Action<T> call) where T : class
        {
            foreach (object target in callbackTargets.ToArray())
            {
                if (target is T typed && callbackTargets.Contains(target))
                {
                    try
                    {
                        call(typed);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Engine.ReportException(e);
                    }
                }
            }
        }

        internal void Enqueue(Action action)
        {
            pending.Enqueue(action);
            Enqueued?.Invoke();
        }

        /// <summary>Set by PUN: makes sure something services this client on the frame loop.</summary>
        internal Action Enqueued;

        /// <summary>
        /// Dispatches what became due since the last call: the outcome of the operations started
        /// before it. What those callbacks start is dispatched on the next call.
        /// </summary>
        public void Service()
        {
            int due = pending.Count;
            for (int i = 0; i < due && pending.Count > 0; i++)
            {
                pending.Dequeue()();
            }
        }

        public bool DispatchIncomingCommands()
        {
            bool any = pending.Count > 0;
            Service();
            return any;
        }

        public bool SendOutgoingCommands()
        {
            return false;
        }

        public bool ConnectUsingSettings(AppSettings appSettings)
        {
            // A null appSettings here connects with the settings already held, while Photon's
            // ConnectUsingSettings logs an error and returns false.
            if (appSettings != null)
            {
                appSettings.CopyTo(AppSettings);
                AppId = appSettings.AppIdRealtime;
                AppVersion = appSettings.AppVersion;
            }
            return StartConnect(AppSettings.FixedRegion);
        }

        public bool ConnectToMasterServer()
        {
            return StartConnect(AppSettings.FixedRegion);
        }

        public bool ConnectToNameServer()
        {
            return StartConnect(AppSettings.FixedRegion);
        }

        public bool ConnectToRegionMaster(string region)
        {
            return StartConnect(region);
        }

        private bool StartConnect(string region)
        {
            if (IsConnected)
            {
                UnityEngine.Debug.LogWarning("Connect() failed: the client is connected already (" + state + ").");
                return false;
            }
            CloudRegion = string.IsNullOrEmpty(region) ? "local" : region;
            DisconnectedCause = DisconnectCause.None;
            Server = ServerConnection.MasterServer;
            State = ClientState.ConnectingToMasterServer;
            if (AuthValues != null && !string.IsNullOrEmpty(AuthValues.UserId))
            {
                LocalPlayer.UserId = AuthValues.UserId;
            }
            else if (string.IsNullOrEmpty(LocalPlayer.UserId))
            {
                // Here the client makes a GUID itself at connect time; in Photon the server
                // assigns a generated user id on authentication when none is given.
                LocalPlayer.UserId = Guid.NewGuid().ToString();
            }
            // The name server and authentication steps are skipped. One dispatch later the client
            // is on the master server, and OnConnected and OnConnectedToMaster fire back to back.
            // Photon calls OnConnected on reaching the first server and OnConnectedToMaster only
            // after it is authenticated on the master server.
            Enqueue(() =>
            {
                if (state != ClientState.ConnectingToMasterServer)
                {
                    return;
                }
                RegionHandler = new RegionHandler(this, CloudRegion);
                State = ClientState.ConnectedToMasterServer;
                Fire<IConnectionCallbacks>(c => c.OnConnected());
                Fire<IConnectionCallbacks>(c => c.OnConnectedToMaster());
            });
            return true;
        }

        public void Disconnect(DisconnectCause cause = DisconnectCause.DisconnectByClientLogic)
        {
            if (state == ClientState.Disconnected || state == ClientState.PeerCreated || state == ClientState.Disconnecting)
            {
                return;
            }
            bool wasInRoom = CurrentRoom != null;
            State = ClientState.Disconnecting;
            Enqueue(() =>
            {
                if (wasInRoom)
                {
                    ExitRoom();
                    Fire<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                }
                CurrentLobby = null;
                DisconnectedCause = cause;
                State = ClientState.Disconnected;
                Fire<IConnectionCallbacks>(c => c.OnDisconnected(cause));
            });
        }

        private bool OnMaster(string operation)
        {
            if (state == ClientState.ConnectedToMasterServer || state == ClientState.JoiningLobby || state == ClientState.JoinedLobby)
            {
                return true;
            }
            UnityEngine.Debug.LogError(operation + " failed. Client is in state " + state + "; it must be on the master server.");
            return false;
        }

        public bool OpJoinLobby(TypedLobby lobby)
        {
            if (!OnMaster("JoinLobby"))
            {
                return false;
            }
            TypedLobby target = lobby ?? TypedLobby.Default;
            State = ClientState.JoiningLobby;
            Enqueue(() =>
            {
                if (state != ClientState.JoiningLobby)
                {
                    return;
                }
                CurrentLobby = target;
                State = ClientState.JoinedLobby;
                Fire<ILobbyCallbacks>(c => c.OnJoinedLobby());
                Fire<ILobbyCallbacks>(c => c.OnRoomListUpdate(serverRooms.Where(r => r.IsVisible).ToList()));
            });
            return true;
        }

        /// <summary>
        /// Not Photon's: a room that other players hold on the server, as a test or the example says. The lobby lists it when
        /// visible: OnRoomListUpdate on joining the lobby, and at once to each client already in it. The same name updates the room.
        /// </summary>
        public RoomInfo AddServerRoom(string roomName, int playerCount, int maxPlayers, Hashtable customProperties = null, bool isOpen = true, bool isVisible = true)
        {
            serverRooms.RemoveAll(r => r.Name == roomName);
            RoomInfo room = new RoomInfo(roomName, customProperties);
            room.SetListing(playerCount, maxPlayers, isOpen, isVisible);
            serverRooms.Add(room);
            Announce(room);
            return room;
        }

        /// <summary>Not Photon's: the server closes the room; each client in the lobby gets it with RemovedFromList set.</summary>
        public void RemoveServerRoom(string roomName)
        {
            foreach (RoomInfo room in serverRooms.Where(r => r.Name == roomName).ToArray())
            {
                serverRooms.Remove(room);
                room.RemovedFromList = true;
                Announce(room);
            }
        }

        /// <summary>
        /// The server's part when the client in a room changes its player limit, open or visible flag or properties: the
        /// server's listing of it takes them and each client in the lobby hears it, a room made hidden as removed from
        /// the list. As in Photon, a closed room stays listed and can't be joined.
        /// </summary>
        internal static void UpdateListing(Room room)
        {
            RoomInfo held = serverRooms.FirstOrDefault(r => r.Name == room.Name);
            if (held == null || room.LoadBalancingClient?.CurrentRoom != room)
            {
                return;
            }
            bool hidden = held.IsVisible && !room.IsVisible;
            held.SetListing(held.PlayerCount, room.MaxPlayers, room.IsOpen, room.IsVisible);
            foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)room.CustomProperties)
            {
                held.CustomProperties[pair.Key] = pair.Value;
            }
            Announce(hidden ? new RoomInfo(held.Name, held.CustomProperties) { RemovedFromList = true } : held);
        }

        /// <summary>The change of a visible room, or its removal, reaches each client in the lobby, on its next dispatch.</summary>
        private static void Announce(RoomInfo room)
        {
            foreach (LoadBalancingClient client in clients.Where(c => c.InLobby && (room.IsVisible || room.RemovedFromList)))
            {
                client.Enqueue(() => client.Fire<ILobbyCallbacks>(c => c.OnRoomListUpdate(new List<RoomInfo> { room })));
            }
        }

        public bool OpLeaveLobby()
        {
            if (state != ClientState.JoinedLobby)
            {
                return false;
            }
            Enqueue(() =>
            {
                if (state != ClientState.JoinedLobby)
                {
                    return;
                }
                CurrentLobby = null;
                State = ClientState.ConnectedToMasterServer;
                Fire<ILobbyCallbacks>(c => c.OnLeftLobby());
            });
            return true;
        }

        public bool OpCreateRoom(EnterRoomParams enterRoomParams)
        {
            return StartEnterRoom("CreateRoom", enterRoomParams, null, false, true);
        }

        public bool OpJoinRoom(EnterRoomParams enterRoomParams)
        {
            if (enterRoomParams == null || string.IsNullOrEmpty(enterRoomParams.RoomName))
            {
                UnityEngine.Debug.LogError("JoinRoom failed. A room name is required.");
                return false;
            }
            return StartEnterRoom("JoinRoom", enterRoomParams, null, true, false);
        }

        public bool OpJoinOrCreateRoom(EnterRoomParams enterRoomParams)
        {
            return StartEnterRoom("JoinOrCreateRoom", enterRoomParams, null, true, true);
        }

        public bool OpJoinRandomRoom(OpJoinRandomRoomParams opJoinRandomRoomParams = null)
        {
            return StartEnterRoom("JoinRandomRoom", new EnterRoomParams { Lobby = opJoinRandomRoomParams?.TypedLobby }, opJoinRandomRoomParams ?? new OpJoinRandomRoomParams(), true, false);
        }

        public bool OpJoinRandomOrCreateRoom(OpJoinRandomRoomParams opJoinRandomRoomParams, EnterRoomParams createRoomParams)
        {
            return StartEnterRoom("JoinRandomOrCreateRoom", createRoomParams, opJoinRandomRoomParams ?? new OpJoinRandomRoomParams(), true, true);
        }

        public bool OpRejoinRoom(string roomName)
        {
            return StartEnterRoom("RejoinRoom", new EnterRoomParams { RoomName = roomName }, null, true, false);
        }

        /// <summary>
        /// Enters a room on the next dispatch, as the server answers: a join needs a room that the server holds (named, or
        /// for a random join an open, visible, not full one that matches), open and not full, else it fails with
        /// OnJoinRoomFailed or OnJoinRandomFailed; a create fails with OnCreateRoomFailed when the name is taken. In
        /// offline mode every operation enters a new room on this machine. The local player is the room's only player
        /// and its master; a created room is held by the server while the client is in it.
        /// </summary>
        private bool StartEnterRoom(string operation, EnterRoomParams enterRoomParams, OpJoinRandomRoomParams random, bool join, bool create)
        {
            if (!OnMaster(operation))
            {
                return false;
            }
            EnterRoomParams parameters = enterRoomParams ?? new EnterRoomParams();
            ClientState back = state;
            State = ClientState.Joining;
            Enqueue(() =>
            {
                if (state != ClientState.Joining)
                {
                    return;
                }
                bool offline = Photon.Pun.PhotonNetwork.OfflineMode;
                RoomInfo held = null;
                if (!offline && random != null)
                {
                    held = serverRooms.FirstOrDefault(r => r.IsOpen && r.IsVisible && !IsFull(r) && Matches(r, random));
                }
                else if (!offline && !string.IsNullOrEmpty(parameters.RoomName))
                {
                    held = serverRooms.FirstOrDefault(r => r.Name == parameters.RoomName);
                }
                short error = 0;
                string message = null;
                if (held != null && !join)
                {
                    error = ErrorCode.GameIdAlreadyExists;
                    message = "A game with the specified id already exist.";
                }
                else if (held == null && !create && !offline)
                {
                    error = random != null ? (short)ErrorCode.NoRandomMatchFound : (short)ErrorCode.GameDoesNotExist;
                    message = random != null ? "No match found" : "Game does not exist";
                }
                else if (held != null && !held.IsOpen)
                {
                    error = ErrorCode.GameClosed;
                    message = "Game closed";
                }
                else if (held != null && IsFull(held))
                {
                    error = ErrorCode.GameFull;
                    message = "Game full";
                }
                if (error != 0)
                {
                    State = back == ClientState.JoinedLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMasterServer;
                    if (!join)
                    {
                        Fire<IMatchmakingCallbacks>(c => c.OnCreateRoomFailed(error, message));
                    }
                    else if (random != null)
                    {
                        Fire<IMatchmakingCallbacks>(c => c.OnJoinRandomFailed(error, message));
                    }
                    else
                    {
                        Fire<IMatchmakingCallbacks>(c => c.OnJoinRoomFailed(error, message));
                    }
                    return;
                }
                string roomName = held != null ? held.Name : string.IsNullOrEmpty(parameters.RoomName) ? Guid.NewGuid().ToString() : parameters.RoomName;
                RoomOptions options = held == null ? parameters.RoomOptions ?? new RoomOptions()
                    : new RoomOptions { MaxPlayers = held.MaxPlayers, IsOpen = held.IsOpen, IsVisible = held.IsVisible, CustomRoomProperties = held.CustomProperties };
                Room room = new Room(roomName, options, true);
                room.LoadBalancingClient = this;
                room.ExpectedUsers = parameters.ExpectedUsers;
                CurrentLobby = parameters.Lobby ?? CurrentLobby ?? TypedLobby.Default;
                // Every entered room gives the local player actor number 1 and holds no other
                // player, even a server room whose listing counts others. Photon assigns the next
                // free actor number, and the joiner sees the players already inside.
                LocalPlayer.ActorNumber = 1;
                if (parameters.PlayerProperties != null)
                {
                    foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)parameters.PlayerProperties)
                    {
                        LocalPlayer.CustomProperties[pair.Key] = pair.Value;
                    }
                }
                room.AddPlayer(LocalPlayer);
                if (!offline)
                {
                    if (held != null)
                    {
                        held.SetListing(held.PlayerCount + 1, held.MaxPlayers, held.IsOpen, held.IsVisible);
                        Announce(held);
                    }
                    else
                    {
                        AddServerRoom(roomName, 1, options.MaxPlayers, options.CustomRoomProperties, options.IsOpen, options.IsVisible);
                    }
                }
                CurrentRoom = room;
                Server = ServerConnection.GameServer;
                GameServerAddress = "local";
                State = ClientState.Joined;
                if (held == null)
                {
                    Fire<IMatchmakingCallbacks>(c => c.OnCreatedRoom());
                }
                Fire<IMatchmakingCallbacks>(c => c.OnJoinedRoom());
            });
            return true;
        }

        private static bool IsFull(RoomInfo room)
        {
            return room.MaxPlayers > 0 && room.PlayerCount >= room.MaxPlayers;
        }

        /// <summary>Whether a room fits a random join's expected player limit and lobby properties.</summary>
        private static bool Matches(RoomInfo room, OpJoinRandomRoomParams random)
        {
            // Only the player limit and the expected room properties are compared, and rooms of
            // every lobby qualify; Photon's server also keeps to the requested lobby and its
            // matching options.
            if (random.ExpectedMaxPlayers > 0 && room.MaxPlayers != random.ExpectedMaxPlayers)
            {
                return false;
            }
            if (random.ExpectedCustomRoomProperties != null)
            {
                foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)random.ExpectedCustomRoomProperties)
                {
                    if (!room.CustomProperties.ContainsKey(pair.Key) || !Equals(room.CustomProperties[pair.Key], pair.Value))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool OpLeaveRoom(bool becomeInactive, bool sendAuthCookie = false)
        {
            if (CurrentRoom == null || state != ClientState.Joined)
            {
                UnityEngine.Debug.LogWarning("LeaveRoom() failed: not in a room (" + state + ").");
                return false;
            }
            // becomeInactive and sendAuthCookie are ignored, so the player always leaves for good.
            // Photon, asked to become inactive, keeps the player in the room as inactive for the
            // room's PlayerTtl so it can rejoin.
            State = ClientState.Leaving;
            Enqueue(() =>
            {
                if (state != ClientState.Leaving)
                {
                    return;
                }
                ExitRoom();
                Server = ServerConnection.MasterServer;
                State = ClientState.ConnectingToMasterServer;
                Fire<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                Enqueue(() =>
                {
                    if (state != ClientState.ConnectingToMasterServer)
                    {
                        return;
                    }
                    State = ClientState.ConnectedToMasterServer;
                    Fire<IConnectionCallbacks>(c => c.OnConnectedToMaster());
                });
            });
            return true;
        }

        private void ExitRoom()
        {
            if (CurrentRoom != null)
            {
                CurrentRoom.RemovePlayer(LocalPlayer);
                CurrentRoom.LoadBalancingClient = null;
                RoomInfo held = serverRooms.FirstOrDefault(r => r.Name == CurrentRoom.Name);
                if (held != null && held.PlayerCount <= 1 && CurrentRoom.EmptyRoomTtl <= 0)
                {
                    RemoveServerRoom(held.Name);
                }
                else if (held != null)
                {
                    held.SetListing(held.PlayerCount - 1, held.MaxPlayers, held.IsOpen, held.IsVisible);
                    Announce(held);
                }
            }
            CurrentRoom = null;
            LocalPlayer.ActorNumber = -1;
        }

        /// <summary>
        /// Delivers an event to this client (EventReceived and the IOnEventCallback targets) when
        /// its receivers include the local player; other players do not exist here.
        /// </summary>
        public virtual bool OpRaiseEvent(byte eventCode, object customEventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            if (!InRoom)
            {
                UnityEngine.Debug.LogError("RaiseEvent(" + eventCode + ") failed: the client is not in a room.");
                return false;
            }
            RaiseEventOptions options = raiseEventOptions ?? RaiseEventOptions.Default;
            // Removal requests only return true here. With no room cache, an event sent with
            // AddToRoomCache is delivered now like any other and is never replayed to a later
            // joiner, as Photon's server would do.
            if (options.CachingOption == EventCaching.RemoveFromRoomCache || options.CachingOption == EventCaching.RemoveFromRoomCacheForActorsLeft)
            {
                return true;
            }
            bool reachesLocal;
            if (options.TargetActors != null)
            {
                reachesLocal = Array.IndexOf(options.TargetActors, LocalPlayer.ActorNumber) >= 0;
            }
            else
            {
                reachesLocal = options.Receivers == ReceiverGroup.All || (options.Receivers == ReceiverGroup.MasterClient && LocalPlayer.IsMasterClient);
            }
            if (options.InterestGroup != 0 && !allInterestGroups && !interestGroups.Contains(options.InterestGroup))
            {
                reachesLocal = false;
            }
            if (reachesLocal)
            {
                EventData data = new EventData { Code = eventCode };
                data.Parameters[ParameterCode.Data] = customEventContent;
                data.Parameters[ParameterCode.ActorNr] = LocalPlayer.ActorNumber;
                // The event is handled at once, inside this call; Photon sends it to the server,
                // and the sender gets its copy on a later dispatch.
                DeliverEvent(data);
            }
            return true;
        }

        internal void DeliverEvent(EventData data)
        {
            Action<EventData> handlers = EventReceived;
            if (handlers == null)
            {
                return;
            }
            foreach (Action<EventData> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(data);
                }
                catch (Exception e)
                {
                    UnityEngine.Engine.ReportException(e);
                }
            }
        }

        /// <summary>
        /// Changes the interest groups this client listens to. An empty array removes (or adds)
        /// all groups; null leaves that side unchanged.
        /// </summary>
        public virtual bool OpChangeGroups(byte[] groupsToRemove, byte[] groupsToAdd)
        {
            if (groupsToRemove != null)
            {
                if (groupsToRemove.Length == 0)
                {
                    interestGroups.Clear();
                    allInterestGroups = false;
                }
                foreach (byte group in groupsToRemove)
                {
                    interestGroups.Remove(group);
                }
            }
            if (groupsToAdd != null)
            {
                if (groupsToAdd.Length == 0)
                {
                    allInterestGroups = true;
                }
                foreach (byte group in groupsToAdd)
                {
                    interestGroups.Add(group);
                }
            }
            return true;
        }

        public bool OpFindFriends(string[] friendsToFind)
        {
            // No request goes out here and OnFriendListUpdate never fires; Photon sends the
            // request when on the master server with a non-empty list and returns true.
            return false;
        }

        public bool OpSetCustomPropertiesOfActor(int actorNr, Hashtable actorProperties, Hashtable expectedProperties = null, WebFlags webFlags = null)
        {
            Player player = CurrentRoom?.GetPlayer(actorNr);
            return player != null && player.SetCustomProperties(actorProperties, expectedProperties, webFlags);
        }

        public bool OpSetCustomPropertiesOfRoom(Hashtable propertiesToSet, Hashtable expectedProperties = null, WebFlags webFlags = null)
        {
            return CurrentRoom != null && CurrentRoom.SetCustomProperties(propertiesToSet, expectedProperties, webFlags);
        }
    }
}
