// Stand-in for Photon Realtime (Photon.Realtime): enums, options and the callback interfaces, for an offline room on this machine.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    /// <summary>
    /// The client's state as Photon's client moves through connect, lobby and room.
    /// </summary>
    public enum ClientState
    {
        PeerCreated,
        Authenticating,
        Authenticated,
        JoiningLobby,
        JoinedLobby,
        DisconnectingFromMasterServer,
        ConnectingToGameServer,
        ConnectedToGameServer,
        Joining,
        Joined,
        Leaving,
        DisconnectingFromGameServer,
        ConnectingToMasterServer,
        Disconnecting,
        Disconnected,
        ConnectedToMasterServer,
        ConnectingToNameServer,
        ConnectedToNameServer,
        DisconnectingFromNameServer,
        ConnectWithFallbackProtocol,
        ConnectingToGameserver = ConnectingToGameServer,
        ConnectedToGameserver = ConnectedToGameServer,
        ConnectingToMasterserver = ConnectingToMasterServer,
        ConnectedToMaster = ConnectedToMasterServer,
        ConnectedToMasterserver = ConnectedToMasterServer
    }

    /// <summary>Why the client disconnected.</summary>
    public enum DisconnectCause
    {
        None,
        ExceptionOnConnect,
        DnsExceptionOnConnect,
        ServerAddressInvalid,
        Exception,
        ServerTimeout,
        ClientTimeout,
        DisconnectByServerLogic,
        DisconnectByServerReasonUnknown,
        InvalidAuthentication,
        CustomAuthenticationFailed,
        AuthenticationTicketExpired,
        MaxCcuReached,
        InvalidRegion,
        OperationNotAllowedInCurrentState,
        DisconnectByClientLogic,
        DisconnectByOperationLimit,
        DisconnectByDisconnectMessage,
        ApplicationQuit
    }

    /// <summary>The kind of server the client is on.</summary>
    public enum ServerConnection
    {
        MasterServer,
        GameServer,
        NameServer
    }

    /// <summary>Who receives a raised event (when no target actors are given).</summary>
    public enum ReceiverGroup : byte
    {
        Others = 0,
        All = 1,
        MasterClient = 2
    }

    /// <summary>How the server would cache a raised event for players joining later.</summary>
    public enum EventCaching : byte
    {
        DoNotCache = 0,
        MergeCache = 1,
        ReplaceCache = 2,
        RemoveCache = 3,
        AddToRoomCache = 4,
        AddToRoomCacheGlobal = 5,
        RemoveFromRoomCache = 6,
        RemoveFromRoomCacheForActorsLeft = 7,
        SliceIncreaseIndex = 10,
        SliceSetIndex = 11,
        SlicePurgeIndex = 12,
        SlicePurgeUpToIndex = 13
    }

    /// <summary>Kinds of lobby.</summary>
    public enum LobbyType : byte
    {
        Default = 0,
        SqlLobby = 2,
        AsyncRandomLobby = 3
    }

    /// <summary>How players are picked when joining a random room.</summary>
    public enum MatchmakingMode : byte
    {
        FillRoom = 0,
        SerialMatching = 1,
        RandomMatching = 2
    }

    /// <summary>Kinds of custom authentication.</summary>
    public enum CustomAuthenticationType : byte
    {
        Custom = 0,
        Steam = 1,
        Facebook = 2,
        Oculus = 3,
        PlayStation4 = 4,
        Xbox = 5,
        Viveport = 10,
        NintendoSwitch = 11,
        PlayStation5 = 12,
        Epic = 13,
        FacebookGaming = 15,
        None = byte.MaxValue
    }

    /// <summary>Byte codes of event and operation parameters.</summary>
    public static class ParameterCode
    {
        public const byte Data = 245;
        public const byte Code = 244;
        public const byte ActorNr = 254;
        public const byte TargetActorNr = 253;
        public const byte ActorList = 252;
        public const byte Properties = 251;
        public const byte PlayerProperties = 249;
        public const byte GameProperties = 248;
        public const byte Cache = 247;
        public const byte ReceiverGroup = 246;
        public const byte Group = 240;
        public const byte RoomName = 255;
        public const byte UserId = 225;
        public const byte NickName = 202;
        public const byte MasterClientId = 203;
    }

    /// <summary>Byte codes of the events Photon itself sends.</summary>
    public static class EventCode
    {
        public const byte GameList = 230;
        public const byte GameListUpdate = 229;
        public const byte AppStats = 226;
        public const byte LobbyStats = 224;
        public const byte Join = 255;
        public const byte Leave = 254;
        public const byte PropertiesChanged = 253;
        public const byte ErrorInfo = 251;
        public const byte CacheSliceChanged = 250;
    }

    /// <summary>Keys of the well-known room properties.</summary>
    public static class GamePropertyKey
    {
        public const byte MaxPlayers = 255;
        public const byte IsVisible = 254;
        public const byte IsOpen = 253;
        public const byte PlayerCount = 252;
        public const byte Removed = 251;
        public const byte PropsListedInLobby = 250;
        public const byte CleanupCacheOnLeave = 249;
        public const byte MasterClientId = 248;
    }

    /// <summary>Keys of the well-known player properties.</summary>
    public static class ActorProperties
    {
        public const byte PlayerName = 255;
        public const byte IsInactive = 254;
        public const byte UserId = 253;
    }

    /// <summary>Return codes of operations.</summary>
    public static class ErrorCode
    {
        public const int Ok = 0;
        public const int OperationNotAllowedInCurrentState = -3;
        public const int GameFull = 32765;
        public const int GameClosed = 32764;
        public const int GameDoesNotExist = 32758;
        public const int GameIdAlreadyExists = 32766;
        public const int NoRandomMatchFound = 32760;
    }

    /// <summary>Web flags of an operation; kept as given.</summary>
    public class WebFlags
    {
        public static readonly WebFlags Default = new WebFlags(0);

        public byte WebhookFlags;

        public WebFlags(byte webhookFlags)
        {
            WebhookFlags = webhookFlags;
        }
    }

    /// <summary>
    /// Options of a raised event: receivers, target actors, interest group and caching.
    /// </summary>
    public class RaiseEventOptions
    {
        public static readonly RaiseEventOptions Default = new RaiseEventOptions();

        public EventCaching CachingOption;
        public byte InterestGroup;
        public int[] TargetActors;
        public ReceiverGroup Receivers;
        public byte SequenceChannel;
        public WebFlags Flags = WebFlags.Default;
    }

    /// <summary>A lobby by name and type.</summary>
    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();

        public string Name;
        public LobbyType Type;

        public TypedLobby()
        {
        }

        public TypedLobby(string name, LobbyType type)
        {
            Name = name;
            Type = type;
        }

        public bool IsDefault => string.IsNullOrEmpty(Name);

        public override string ToString()
        {
            return "lobby '" + Name + "'[" + Type + "]";
        }
    }

    /// <summary>A lobby with its counts, as lobby statistics list them.</summary>
    public class TypedLobbyInfo : TypedLobby
    {
        public int PlayerCount;
        public int RoomCount;
    }

    /// <summary>The options a room is created with.</summary>
    public class RoomOptions
    {
        public bool IsVisible = true;
        public bool IsOpen = true;
        public int MaxPlayers;
        public int PlayerTtl;
        public int EmptyRoomTtl;
        public bool CleanupCacheOnLeave = true;
        public Hashtable CustomRoomProperties;
        public string[] CustomRoomPropertiesForLobby = new string[0];
        public string[] Plugins;
        public bool SuppressRoomEvents;
        public bool SuppressPlayerInfo;
        public bool PublishUserId;
        public bool DeleteNullProperties;
        public bool BroadcastPropsChangeToAll = true;
    }

    /// <summary>Parameters of a room operation (create, join), as LoadBalancingClient takes them.</summary>
    public class EnterRoomParams
    {
        public string RoomName;
        public RoomOptions RoomOptions;
        public TypedLobby Lobby;
        public Hashtable PlayerProperties;
        public bool CreateIfNotExists;
        public bool RejoinOnly;
        public string[] ExpectedUsers;
    }

    /// <summary>Parameters of a random join.</summary>
    public class OpJoinRandomRoomParams
    {
        public Hashtable ExpectedCustomRoomProperties;
        public int ExpectedMaxPlayers;
        public MatchmakingMode MatchingType;
        public TypedLobby TypedLobby;
        public string SqlLobbyFilter;
        public string[] ExpectedUsers;
    }

    /// <summary>A friend's online state, as a friend list update gives it.</summary>
    public class FriendInfo
    {
        public string UserId { get; set; }
        public bool IsOnline { get; set; }
        public string Room { get; set; }
        public bool IsInRoom => IsOnline && !string.IsNullOrEmpty(Room);

        public override string ToString()
        {
            return UserId + "\t is: " + (IsOnline ? (IsInRoom ? "playing" : "on master") : "offline");
        }
    }

    /// <summary>An error the server reports by event.</summary>
    public class ErrorInfo
    {
        public readonly string Info;

        public ErrorInfo(string info)
        {
            Info = info;
        }

        public override string ToString()
        {
            return "ErrorInfo: " + Info;
        }
    }

    /// <summary>Connection and region callbacks.</summary>
    public interface IConnectionCallbacks
    {
        void OnConnected();
        void OnConnectedToMaster();
        void OnDisconnected(DisconnectCause cause);
        void OnRegionListReceived(RegionHandler regionHandler);
        void OnCustomAuthenticationResponse(Dictionary<string, object> data);
        void OnCustomAuthenticationFailed(string debugMessage);
    }

    /// <summary>Lobby callbacks.</summary>
    public interface ILobbyCallbacks
    {
        void OnJoinedLobby();
        void OnLeftLobby();
        void OnRoomListUpdate(List<RoomInfo> roomList);
        void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics);
    }

    /// <summary>Matchmaking callbacks: creating, joining and leaving rooms.</summary>
    public interface IMatchmakingCallbacks
    {
        void OnFriendListUpdate(List<FriendInfo> friendList);
        void OnCreatedRoom();
        void OnCreateRoomFailed(short returnCode, string message);
        void OnJoinedRoom();
        void OnJoinRoomFailed(short returnCode, string message);
        void OnJoinRandomFailed(short returnCode, string message);
        void OnLeftRoom();
    }

    /// <summary>In-room callbacks: players, properties and the master client.</summary>
    public interface IInRoomCallbacks
    {
        void OnPlayerEnteredRoom(Player newPlayer);
        void OnPlayerLeftRoom(Player otherPlayer);
        void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged);
        void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps);
        void OnMasterClientSwitched(Player newMasterClient);
    }

    /// <summary>Raised events delivered to this client.</summary>
    public interface IOnEventCallback
    {
        void OnEvent(EventData photonEvent);
    }

    /// <summary>Answers to web RPCs.</summary>
    public interface IWebRpcCallback
    {
        void OnWebRpcResponse(OperationResponse response);
    }

    /// <summary>Error info events.</summary>
    public interface IErrorInfoCallback
    {
        void OnErrorInfo(ErrorInfo errorInfo);
    }
}
