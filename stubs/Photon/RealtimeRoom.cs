// Stand-in for Photon Realtime (Photon.Realtime): players and rooms of an offline room on this machine, with their properties kept; a change that the client in a room makes to its limit, open or visible flag or properties reaches the server's listing of it.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    /// <summary>
    /// A player: actor number, nickname, user id and custom properties. The local player is the
    /// only one in a room on this machine.
    /// </summary>
    public class Player
    {
        private string nickName = string.Empty;

        public Player(string nickName, int actorNumber, bool isLocal)
        {
            this.nickName = nickName ?? string.Empty;
            ActorNumber = actorNumber;
            IsLocal = isLocal;
            CustomProperties = new Hashtable();
        }

        /// <summary>The room this player is in, or null.</summary>
        public Room RoomReference { get; internal set; }

        public int ActorNumber { get; internal set; }

        public readonly bool IsLocal;

        public bool HasRejoined { get; internal set; }

        public string NickName
        {
            get { return nickName; }
            set { nickName = value ?? string.Empty; }
        }

        public string UserId { get; internal set; }

        public bool IsMasterClient => RoomReference != null && RoomReference.MasterClientId == ActorNumber;

        public bool IsInactive { get; internal set; }

        public Hashtable CustomProperties { get; set; }

        public object TagObject;

        /// <summary>The player with this actor number in the same room, or null.</summary>
        public Player Get(int id)
        {
            return RoomReference?.GetPlayer(id);
        }

        /// <summary>The player with the next higher actor number in the room, wrapping around.</summary>
        public Player GetNext()
        {
            return GetNextFor(ActorNumber);
        }

        public Player GetNextFor(Player currentPlayer)
        {
            return currentPlayer == null ? null : GetNextFor(currentPlayer.ActorNumber);
        }

        public Player GetNextFor(int currentPlayerId)
        {
            if (RoomReference == null || RoomReference.Players.Count == 0)
            {
                return null;
            }
            List<int> numbers = RoomReference.Players.Keys.OrderBy(n => n).ToList();
            int next = numbers.FirstOrDefault(n => n > currentPlayerId);
            return RoomReference.Players[next > currentPlayerId ? next : numbers[0]];
        }

        /// <summary>
        /// Merges the given properties into this player's and, in a room, tells the in-room
        /// callbacks. With expected values, nothing changes unless every expected value matches.
        /// </summary>
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, WebFlags webFlags = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0)
            {
                return false;
            }
            if (!Room.Matches(CustomProperties, expectedValues))
            {
                return false;
            }
            Hashtable changed = new Hashtable(propertiesToSet);
            foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)changed)
            {
                CustomProperties[pair.Key] = pair.Value;
            }
            // Properties are merged into the local table at once and the callback is queued. In
            // Photon, a client in an online room sends them to the server and updates them only
            // when the server's event comes back.
            LoadBalancingClient client = RoomReference?.LoadBalancingClient;
            if (client != null && client.CurrentRoom == RoomReference)
            {
                client.Enqueue(() => client.Fire<IInRoomCallbacks>(c => c.OnPlayerPropertiesUpdate(this, changed)));
            }
            return true;
        }

        public override string ToString()
        {
            return "#" + ActorNumber.ToString("00") + " '" + NickName + "'";
        }

        public string ToStringFull()
        {
            return ToString() + (IsInactive ? " (inactive)" : string.Empty) + " " + CustomProperties.ToStringFull();
        }
    }

    /// <summary>
    /// What a lobby lists of a room: name, counts, flags and the properties shown in the lobby.
    /// </summary>
    public class RoomInfo
    {
        protected string name;
        protected int maxPlayers;
        protected bool isOpen = true;
        protected bool isVisible = true;
        protected int masterClientId;

        public RoomInfo(string roomName, Hashtable roomProperties)
        {
            name = roomName;
            CustomProperties = roomProperties != null ? new Hashtable(roomProperties) : new Hashtable();
        }

        public bool RemovedFromList;

        /// <summary>The counts and flags a lobby listing shows (the stand-in server's rooms).</summary>
        internal void SetListing(int playerCount, int maxPlayers, bool isOpen, bool isVisible)
        {
            PlayerCount = playerCount;
            this.maxPlayers = maxPlayers;
            this.isOpen = isOpen;
            this.isVisible = isVisible;
        }

        public Hashtable CustomProperties { get; protected set; }

        public string Name => name;

        public int PlayerCount { get; protected set; }

        public int MaxPlayers => maxPlayers;

        public bool IsOpen => isOpen;

        public bool IsVisible => isVisible;

        public override string ToString()
        {
            return "Room: '" + name + "' " + (isVisible ? "visible" : "hidden") + "," + (isOpen ? "open" : "closed") + " " + PlayerCount + "/" + maxPlayers + " players.";
        }
    }

    /// <summary>
    /// The room the client is in: its players, master client and custom properties. Setting
    /// properties keeps them and fires OnRoomPropertiesUpdate.
    /// </summary>
    public class Room : RoomInfo
    {
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

        public Room(string roomName, RoomOptions options, bool isOffline = false) : base(roomName, options?.CustomRoomProperties)
        {
            IsOffline = isOffline;
            if (options != null)
            {
                isVisible = options.IsVisible;
                isOpen = options.IsOpen;
                maxPlayers = options.MaxPlayers;
                PlayerTtl = options.PlayerTtl;
                EmptyRoomTtl = options.EmptyRoomTtl;
                AutoCleanUp = options.CleanupCacheOnLeave;
                PropertiesListedInLobby = options.CustomRoomPropertiesForLobby;
                PublishUserId = options.PublishUserId;
                DeleteNullProperties = options.DeleteNullProperties;
                BroadcastPropertiesChangeToAll = options.BroadcastPropsChangeToAll;
                SuppressRoomEvents = options.SuppressRoomEvents;
                Plugins = options.Plugins;
            }
        }

        public LoadBalancingClient LoadBalancingClient { get; set; }

        public bool IsOffline { get; private set; }

        public new string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public new bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; LoadBalancingClient.UpdateListing(this); }
        }

        public new bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; LoadBalancingClient.UpdateListing(this); }
        }

        public new int MaxPlayers
        {
            get { return maxPlayers; }
            set { maxPlayers = value; LoadBalancingClient.UpdateListing(this); }
        }

        public new int PlayerCount => players.Count;

        public Dictionary<int, Player> Players => players;

        public string[] ExpectedUsers { get; internal set; }

        public int PlayerTtl { get; set; }

        public int EmptyRoomTtl { get; set; }

        public bool AutoCleanUp { get; private set; } = true;

        public bool PublishUserId { get; private set; }

        public bool DeleteNullProperties { get; private set; }

        public bool BroadcastPropertiesChangeToAll { get; private set; } = true;

        public bool SuppressRoomEvents { get; private set; }

        public string[] Plugins { get; private set; }

        public string[] PropertiesListedInLobby { get; private set; }

        public int MasterClientId => masterClientId;

        /// <summary>
        /// Merges the given properties into the room's and fires OnRoomPropertiesUpdate with them.
        /// With expected values, nothing changes unless every expected value matches.
        /// </summary>
        public virtual bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedProperties = null, WebFlags webFlags = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0)
            {
                return false;
            }
            if (!Matches(CustomProperties, expectedProperties))
            {
                return false;
            }
            Hashtable changed = new Hashtable(propertiesToSet);
            foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)changed)
            {
                if (pair.Value == null && DeleteNullProperties)
                {
                    CustomProperties.Remove(pair.Key);
                }
                else
                {
                    CustomProperties[pair.Key] = pair.Value;
                }
            }
            if (LoadBalancingClient != null && LoadBalancingClient.CurrentRoom == this)
            {
                LoadBalancingClient client = LoadBalancingClient;
                client.Enqueue(() => client.Fire<IInRoomCallbacks>(c => c.OnRoomPropertiesUpdate(changed)));
            }
            LoadBalancingClient.UpdateListing(this);
            return true;
        }

        /// <summary>
        /// Only stores the keys locally and always returns true, whereas Photon sends this change
        /// to the server and can return false.
        /// </summary>
        public bool SetPropertiesListedInLobby(string[] lobbyProps)
        {
            PropertiesListedInLobby = lobbyProps;
            return true;
        }

        /// <summary>
        /// Makes the given player of this room the master client and fires OnMasterClientSwitched
        /// when the master changes.
        /// </summary>
        public bool SetMasterClient(Player masterClientPlayer)
        {
            if (masterClientPlayer == null || !players.ContainsKey(masterClientPlayer.ActorNumber))
            {
                return false;
            }
            if (masterClientId == masterClientPlayer.ActorNumber)
            {
                return true;
            }
            // The master switches at once and OnMasterClientSwitched fires right away. In Photon,
            // an online client asks the server for the switch, and it takes effect only when the
            // server's event arrives.
            masterClientId = masterClientPlayer.ActorNumber;
            if (LoadBalancingClient != null && LoadBalancingClient.CurrentRoom == this)
            {
                LoadBalancingClient.Fire<IInRoomCallbacks>(c => c.OnMasterClientSwitched(masterClientPlayer));
            }
            return true;
        }

        public virtual bool AddPlayer(Player player)
        {
            if (players.ContainsKey(player.ActorNumber))
            {
                return false;
            }
            players[player.ActorNumber] = player;
            player.RoomReference = this;
            base.PlayerCount = players.Count;
            // The first player added becomes master client here, whereas in Photon the server
            // names the master.
            if (masterClientId == 0)
            {
                masterClientId = player.ActorNumber;
            }
            return true;
        }

        public virtual void RemovePlayer(Player player)
        {
            players.Remove(player.ActorNumber);
            player.RoomReference = null;
            base.PlayerCount = players.Count;
        }

        public Player GetPlayer(int id, bool findMaster = false)
        {
            int actor = findMaster && id == 0 ? masterClientId : id;
            players.TryGetValue(actor, out Player player);
            return player;
        }

        /// <summary>
        /// This and SetExpectedUsers only store the array and always return true, whereas Photon
        /// sends the change to the server.
        /// </summary>
        public bool ClearExpectedUsers()
        {
            ExpectedUsers = new string[0];
            return true;
        }

        public bool SetExpectedUsers(string[] newExpectedUsers)
        {
            ExpectedUsers = newExpectedUsers;
            return true;
        }

        internal static bool Matches(Hashtable current, Hashtable expected)
        {
            if (expected == null)
            {
                return true;
            }
            foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)expected)
            {
                if (!Equals(current[pair.Key], pair.Value))
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            return "Room: '" + name + "' " + (isVisible ? "visible" : "hidden") + "," + (isOpen ? "open" : "closed") + " " + PlayerCount + "/" + maxPlayers + " players.";
        }

        public string ToStringFull()
        {
            return ToString() + " customProps: " + CustomProperties.ToStringFull();
        }
    }
}
