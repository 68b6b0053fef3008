/*
 * Runs the client's Photon connection and room lifecycle, signing in with a Photon token that
 * PlayFab issues. Start registers custom wire types and send rates. Connect signs in, Update polls
 * AutoConnectIfDisconnected while disconnected, and OnConnectedToMaster then refreshes region
 * pings and joins the lobby. Create, join and region requests store an RSG promise in a field and
 * return it; the matching Photon callback later settles that promise and sets the field back to
 * null, so the service tracks one request of each kind at a time. Small setters publish room and
 * player custom properties, and GetSteamAuthTicket fetches a Steam web API ticket.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ExitGames.Client.Photon;
using Gameplay.Quests;
using PlatformAbstractionLayer;
using PlayFab;
using RSG;
using Photon.Pun;
using Photon.Realtime;
using PlayFab.ClientModels;
using ToolClasses;
using UnityEngine;
using UnityEngine.Localization;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public partial class PhotonService : PunSingleton<PhotonService>, IOnEventCallback, IPhotonRoomSource, IMatchmakingCallbacks
{
    /// <summary>
    /// Raised with true after the lobby is joined and after OnJoinedRoom handles a pending join,
    /// and with false from OnDisconnected.
    /// </summary>
    public event System.Action<bool> OnLobbyStateChanged;
    /// <summary>
    /// Raised from Update on the first connected-and-ready frame after OnPingComplete sets
    /// invokePingsUpdated, not from the ping callback itself.
    /// </summary>
    public event System.Action OnPingsUpdated;

    /// <summary>
    /// Property view over the public _OnRoomsUpdated field, so both names hold the same delegate;
    /// UpdateCachedRoomList invokes it with each incoming room delta.
    /// </summary>
    public System.Action<List<RoomInfo>> OnRoomsUpdated
    {
        get => _OnRoomsUpdated;
        set => _OnRoomsUpdated = value;
    }

    /// <summary>
    /// Seconds of eligible disconnected time that AutoConnectIfDisconnected adds up in
    /// _timeDisconnected before it starts a new Connect.
    /// </summary>
    public float timeBetweenReconnects;
    [SerializeField] public LocalizedStringTable localizationData;

    /// <summary>
    /// Backed by the public static _OfflineMode, so a write through either name changes the same
    /// value; PlatformService skips its disconnect teardown on suspension while this is true.
    /// </summary>
    public static bool OfflineMode
    {
        get => _OfflineMode;
        set
        {
            _OfflineMode = value;
        }
    }
    
    /// <summary>
    /// Running total of Time.deltaTime while a reconnect is allowed; it is reset to zero each time
    /// a reconnect starts.
    /// </summary>
    public float _timeDisconnected;
    /// <summary>
    /// Cap used for a new room's MaxPlayers and its PlayerLimit property, and the value
    /// GetCurrentPlayerLimit falls back to.
    /// </summary>
    public const int MaxPlayers = 6;

    public System.Action<List<RoomInfo>> _OnRoomsUpdated;

    /// <summary>
    /// Lobby passed to PhotonNetwork.CreateRoom, in which new rooms are listed.
    /// </summary>
    public TypedLobby _lobby;
    /// <summary>
    /// Each request method creates a fresh promise here and returns it; a later call of the same
    /// method replaces the field, so an earlier caller's promise is no longer reachable through it.
    /// </summary>
    public Promise _leaveRoomPromise;
    public Promise _joinRoomPromise;
    public Promise _findGamePromise;
    public Promise _createRoomPromise;
    public Promise _connectToRegionPromise;
    /// <summary>
    /// Set from RegionHandler.SummaryToCache after each ping pass; PlatformService shows it on
    /// friend widgets in UI debug mode and clears it on platform disconnect.
    /// </summary>
    public string pingSummary;
    /// <summary>
    /// Lobby room list keyed by room name, kept current by UpdateCachedRoomList and handed out by
    /// GetCachedRoomList.
    /// </summary>
    public Dictionary<string, RoomInfo> _cachedRoomList;
    /// <summary>
    /// Name chosen by the last PhotonCreateRoom call, which is also written to the room's
    /// ServerName property.
    /// </summary>
    public string _roomNameCached;

    /// <summary>
    /// Region code recorded by ConnectToRegion; Update maps it to a stored ping, and until it is
    /// set the reported ping stays 0.
    /// </summary>
    public string targetRegion;
    /// <summary>
    /// Set by OnPingComplete and cleared by Update after it raises OnPingsUpdated once.
    /// </summary>
    public bool invokePingsUpdated;
    public bool connectCompleted;
    public static bool _OfflineMode;
    /// <summary>
    /// Arguments of the last PhotonCreateRoom call; PlatformService resets the two flags on
    /// platform disconnect.
    /// </summary>
    public int _currentAttempts;
    public bool _currentPublic;
    public bool _currentCrossplay;

    /// <summary>
    /// Shared scratch buffers sized for four floats (16 bytes) and three ints (12 bytes); every
    /// serializer and deserializer locks its buffer, so concurrent calls cannot interleave bytes in
    /// it.
    /// </summary>
    public static readonly byte[] memVector4 = new byte[4 * 4];
    public static readonly byte[] memVector3Int = new byte[4 * 3];

    public void Start()
    {
        // Types must be registered before any message carrying them is sent or read, and codes 250
        // to 252 must match on every client or payloads decode as the wrong type.
        RegisterSerializationTypes();

        ConnectionHandler.GetRegionListNoAlloc = true;
        // Photon keeps clients with different game versions apart, so only players on the same
        // build see each other's rooms.
        PhotonNetwork.GameVersion = Application.version;

        // Observed objects are serialized 15 times a second, while queued traffic is sent 25 times
        // a second.
        PhotonNetwork.SerializationRate = 15;
        PhotonNetwork.SendRate = 25;
    }

    public void RegisterSerializationTypes()
    {
        PhotonPeer.RegisterType(typeof(Vector4), 250, SerializeVector4, DeserializeVector4);
        PhotonPeer.RegisterType(typeof(Vector3Int), 251, SerializeVector3Int, DeserializeVector3Int);
        PhotonPeer.RegisterType(typeof(Gameplay.Quests.QuestParameters), 252, Gameplay.Quests.QuestParameters.SerializeQuestParameters, Gameplay.Quests.QuestParameters.DeserializeQuestParameters);
    }

    /// <summary>
    /// The returned task completes once the PlayFab token request is issued, not when Photon
    /// connects; the outcome arrives later through the Photon callbacks.
    /// </summary>
    public async Task Connect()
    {
        User user = await PlatformPlayer.Local.GetUser();

        // Cleared as soon as the user is known, which lets AutoConnectIfDisconnected count again
        // from this point while this attempt is still pending.
        Main.connectInProgress = false;

        if (string.IsNullOrEmpty(user.Name) || user.Name.IsNullOrEmpty())
        {
            // A player without a name gets "Voider" plus a number from 0 to 9998, because the int
            // overload of Random.Range excludes its upper bound.
            string name = "Voider" + Random.Range(0, 9999);
            PlatformPlayer.Local.SetUsername(name);
        }

        Debug.Log("Sign In: " + user.Name);
        PhotonNetwork.LocalPlayer.NickName = user.Name;

        var requestPhotonToken = new GetPhotonAuthenticationTokenRequest();
        // Set this to whatever photon application your titles like to use.
        requestPhotonToken.PhotonApplicationId = PhotonAuthenticationSettings.PhotonAppID;
        // Custom auth sends the PlayFab-issued token as the "token" parameter, so AuthValues must
        // be set before ConnectUsingSettings runs in the success callback.
        var customAuthenticationParameters = new AuthenticationValues();
        customAuthenticationParameters.AuthType = CustomAuthenticationType.Custom;

        // PlayFab login runs only when no cached login result exists, since the token request
        // needs a signed-in PlayFab session.
        if (PlayFabAuthenticationService.cachedResult == null)
        {
            await PlayFabAuthenticationService.LogInPlayFab();
        }
        
        PlayFabClientAPI.GetPhotonAuthenticationToken(requestPhotonToken, result =>
            {
                customAuthenticationParameters.AddAuthParameter("token", result.PhotonCustomAuthenticationToken);
                PhotonNetwork.AuthValues = customAuthenticationParameters;
                PhotonNetwork.ConnectUsingSettings();
                ConnectingVisual.Instance.Show();
            },
            error =>
            {
                // On failure no connection starts; the player gets a delayed reset prompt and a 5
                // second on-screen error carrying the PlayFab error text.
                ModIOMessenger.ShowMessageAndWaveVfxAfterDelay("ServerConnectionErrorResetGame",
                    LanguageTable.Language.english, 5f);
                Debug.LogError($"Photon error: {error}");
                Dictionary<string, string> text = new Dictionary<string, string>();
                text.Add("photon_error", $"V2 - {error.ToString()}");
                OnscreenErrorMessage.Instance.ShowErrorMessage("photon_kick_error", text, 5f);
            });
    }

    public void Update()
    {
        // Reconnect polling runs while Photon is not connected, ping reporting only while it
        // reports connected and ready.
        if (!PhotonNetwork.IsConnected)
            AutoConnectIfDisconnected();
        if (PhotonNetwork.IsConnectedAndReady)
        {

            // The flag is consumed once per ping pass. The switch maps the target region code to
            // its stored ping, so targetRegion "jp" sends PhotonUserStorage.Pings.jp, while an
            // unknown or unset code sends 0 to the menu.
            if (invokePingsUpdated)
            {
                OnPingsUpdated?.Invoke();
                invokePingsUpdated = false;
                
                float ping = 0f;
                switch (targetRegion)
                {
                    case "asia":
                        ping = PhotonUserStorage.Pings.asia;
                        break;
                    case "au":
                        ping = PhotonUserStorage.Pings.au;
                        break;
                    case "eu":
                        ping = PhotonUserStorage.Pings.eu;
                        break;
                    case "hk":
                        ping = PhotonUserStorage.Pings.hk;
                        break;
                    case "in":
                        ping = PhotonUserStorage.Pings.@in;
                        break;
                    case "jp":
                        ping = PhotonUserStorage.Pings.jp;
                        break;
                    case "kr":
                        ping = PhotonUserStorage.Pings.kr;
                        break;
                    case "pal":
                        ping = PhotonUserStorage.Pings.pal;
                        break;
                    case "rue":
                        ping = PhotonUserStorage.Pings.rue;
                        break;
                    case "sa":
                        ping = PhotonUserStorage.Pings.sa;
                        break;
                    case "tr":
                        ping = PhotonUserStorage.Pings.tr;
                        break;
                    case "us":
                        ping = PhotonUserStorage.Pings.us;
                        break;
                    case "usw":
                        ping = PhotonUserStorage.Pings.usw;
                        break;
                }
                MainMenuService.Instance.UpdatePingValue(ping);
            }
        }
    }

    /// <summary>
    /// Returns early while Photon is already connecting, while a Connect is in progress, or while
    /// Main.photonStatus is false; OnDisconnected clears that status and OnConnectedToMaster sets
    /// it. Otherwise it adds frame time and, once the total reaches timeBetweenReconnects, starts
    /// one Connect. With timeBetweenReconnects at 3 and 60 fps frames of about 0.0167 s, the
    /// attempt fires after about 180 frames.
    /// </summary>
    public void AutoConnectIfDisconnected()
    {
        if (PhotonNetwork.NetworkClientState is 
            ClientState.PeerCreated or 
            ClientState.ConnectingToGameserver or 
            ClientState.ConnectingToMasterserver || 
            Main.connectInProgress || 
            !Main.photonStatus)
            return;
        
        _timeDisconnected += Time.deltaTime;
        if (_timeDisconnected >= timeBetweenReconnects)
        {
            connectCompleted = false;
            _timeDisconnected = 0;
            // Set before the fire-and-forget Connect so that later frames return early until
            // Connect clears it.
            Main.connectInProgress = true;
            _ = Connect();
        }
    }

    /// <summary>
    /// Marks Photon as up and resets the local player's per-session properties. It then refreshes
    /// region pings before joining the lobby, and OnJoinedLobby continues from there.
    /// </summary>
    public override void OnConnectedToMaster()
    {
        CleanRegionString(PhotonNetwork.CloudRegion);
        Main.photonStatus = true;
        Main.connectInProgress = false;

        SetCommonPlayerProperties();
        MainMenuService.Instance.HidePingErrorState();

        RenewRegionPings();
        ConnectToLobby();
    }

    public void ConnectToLobby()
    {
        PhotonNetwork.JoinLobby();
    }

    /// <summary>
    /// Logs the users built from the room's other players, opens the chat list, and raises the
    /// lobby state and full connection progress.
    /// </summary>
    public override void OnJoinedLobby()
    {
        Main.connectInProgress = false;

        //This platform user id, is the platform user ID of the player in this lobby, which may not be you. 
        //To get the local user's user id, use PlatformPlayer.Local.UserID
        foreach (User user in GetUsersList())
        {
            Debug.Log("PALSample Photon: Adding " + user.Name + " to player list");
        }
        
        ChatListWindow.Instance.OpenWindow(true);
        OnLobbyStateChanged?.Invoke(true);

        Connection.UpdateConnectionProgress(1f);
    }

    /// <summary>
    /// Builds a User for each player other than the local one, pairing the Photon nickname with the
    /// userID custom property that SetPlatformPlayerProperties publishes on that player's client;
    /// the property is cast to string before it is parsed.
    /// </summary>
    public List<User> GetUsersList()
    {
        List<User> users = new List<User>();
        foreach (Photon.Realtime.Player p in PhotonNetwork.PlayerListOthers)
        {
            Debug.Log("Found user on other player: " + p.NickName + " master: " + p.IsMasterClient);

            User user = new User();
            user.Name = p.NickName;

            UserID userID = UserID.GetUserIDFromString((string)p.CustomProperties[PlayerProperty.userID]);
            user.UserID = userID;

            users.Add(user);
        }

        return users;
    }

    /// <summary>
    /// Same conversion as GetUsersList for a single player, usable without an instance.
    /// </summary>
    public static User GetUserFromPlayer(Photon.Realtime.Player player)
    {
        User user = new User();
        user.Name = player.NickName;
        UserID userID = UserID.GetUserIDFromString((string)player.CustomProperties[PlayerProperty.userID]);
        user.UserID = userID;
        return user;
    }


    /// <summary>
    /// Publishes the local platform identity to Photon, and an invalid platform ID is only logged.
    /// When LocalPlatformUserID can be written, the ID is stored and then parsed back and written
    /// as the userID player property. Otherwise userIDString stays empty and ModData receives the
    /// empty string. The method ends by publishing the session ID and resetting the common
    /// properties.
    /// </summary>
    public void SetPlatformPlayerProperties()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("SetPlatformPlayerProperties()");
        }

        if (!PlatformPlayer.Local.UserID.IsValid())
        {
            Debug.LogError("Error setting platform user ID!");
        }

        string userIDString = "";
        if (UserArchetypeManager.LocalPlatformUserID.CanSet())
        {
            UserArchetypeManager.LocalPlatformUserID.Value = PlatformPlayer.Local.UserID.ToString();

            // Any copy of the platform ID inside the nickname setting is replaced by the trimmed
            // platform name, so an entry that held the ID afterwards holds the name in its place.
            if (IngameSettingsManager.PlatformSpecificNicknames.CanSet())
                IngameSettingsManager.PlatformSpecificNicknames.Value =
                    IngameSettingsManager.PlatformSpecificNicknames.Value.Replace(PlatformPlayer.Local.UserID.ToString(),
                        PlatformPlayer.Local.Name.Trim());

            userIDString = UserArchetypeManager.LocalPlatformUserID.Value;
            UserID userID = UserID.GetUserIDFromString(userIDString);
            // The nickname is set in a continuation when GetUser completes, so it may land after
            // the properties below have been sent.
            PlatformPlayer.Local.GetUser().ContinueWith(t => { PhotonNetwork.NickName = t.Result.Name.Trim(); });

            PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.userID] = userID.ToString();
            // SetCustomProperties receives the whole local table, so every current key is sent
            // again, not only userID.
            PhotonNetwork.LocalPlayer.SetCustomProperties(PhotonNetwork.LocalPlayer.CustomProperties);
        }

        ModData.SetPlayerPlatformUserID(userIDString);

        if (Debug.isDebugBuild)
        {
            Debug.Log("Player's UserIDAfter SetPlatformPlayerProperties: " + userIDString);
        }
        SetPlatformSessionIDPlayerProperty(PlatformSession.PlatformSessionID);
        SetCommonPlayerProperties();
    }

    /// <summary>
    /// Records the session ID the player used to join under playerUserIDUsedToJoinGame; it is
    /// called at sign-in and whenever PlatformService sees a new platform session.
    /// </summary>
    public void SetPlatformSessionIDPlayerProperty(string sessionID)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("PlayerUserIDUsedToJoinGame set to: " + sessionID);
        }
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.playerUserIDUsedToJoinGame] = sessionID;
        PhotonNetwork.LocalPlayer.SetCustomProperties(PhotonNetwork.LocalPlayer.CustomProperties);
    }

    /// <summary>
    /// Each room setter here edits the locally cached room table and sends the whole table back, so
    /// it needs a current room and re-sends every key each time. PlatformService calls this one on
    /// every game state change, passing true only for the platform lobby state.
    /// </summary>
    public void SetCurrentRoomInHub(bool inHub)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.inHub] = inHub;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    public void SetCurrentRoomName(string name)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.ServerName] = name;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }
    
    public void SetCurrentRoomAverageRank(byte rank)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.AverageRank] = rank;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }
    
    public void SetCurrentRoomSystem(int[] systemId)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.SystemID] = systemId;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }
    
    public void SetCurrentRoomQuestType(QuestType questType)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.QuestType] = questType;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    /// <summary>
    /// The ship GUID is stored as its string form.
    /// </summary>
    public void SetCurrentRoomShip(GUIDUnion guid)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.Ship] = guid.ToString();
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    public void SetCurrentRoomPrivate(bool isPrivate)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.IsPrivate] = isPrivate;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    public void SetCurrentRoomPlayerLimit(int limit)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.PlayerLimit] = limit;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    /// <summary>
    /// Falls back to MaxPlayers when the room never stored a limit. A non-int value
    /// would make the cast throw.
    /// </summary>
    public int GetCurrentPlayerLimit()
    {
        if (!PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue(RoomVariable.PlayerLimit, out var value) || value == null)
        {
            Debug.Log("PlayerLimit: " + value);
            return MaxPlayers;
        }

        Debug.Log("PlayerLimit: " + value);
        return (int)value;
    }

    /// <summary>
    /// Rooms made by PhotonCreateRoom always carry ServerName and IsPrivate, so this getter and the
    /// next cast the stored value directly.
    /// </summary>
    public string GetCurrentRoomName()
    {
        return (string)PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.ServerName];
    }

    public bool GetCurrentRoomPrivate()
    {
        return (bool)PhotonNetwork.CurrentRoom.CustomProperties[RoomVariable.IsPrivate];
    }

    public void SetCurrentRoomProperty(string key, object value)
    {
        PhotonNetwork.CurrentRoom.CustomProperties[key] = value;
        PhotonNetwork.CurrentRoom.SetCustomProperties(PhotonNetwork.CurrentRoom.CustomProperties);
    }

    /// <summary>
    /// Resets the per-session flags (not in game, connection level 0 as a byte, not ready in lobby)
    /// and republishes faction and rank from progression. It runs after connecting to the master
    /// server and at the end of SetPlatformPlayerProperties.
    /// </summary>
    public void SetCommonPlayerProperties()
    {
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.inGame] = false;
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.connectionLevel] = (byte)0;
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.isReadyInLobby] = false;
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.faction] = UserProgressionService.CurrentActiveFaction;
        PhotonNetwork.LocalPlayer.CustomProperties[PlayerProperty.rank] = UserProgressionService.CurrentExplorationRank;
        PhotonNetwork.LocalPlayer.SetCustomProperties(PhotonNetwork.LocalPlayer.CustomProperties);
    }
    
    

    /// <summary>
    /// The promise is settled by OnCreatedRoom, once the created room is joined.
    /// </summary>
    public IPromise CreateRoom(bool publicRoom, bool crossPlay)
    {
        _createRoomPromise = new Promise();
        // Starts with an attempt count of 0; the promise is stored before the request goes out so
        // that OnCreatedRoom can settle it.
        PhotonCreateRoom(publicRoom, crossPlay, 0);
        ConnectingVisual.Instance.isHosting = true;
        ConnectingVisual.Instance.Show();
        ConnectingVisual.Instance.UpdateText("HOSTING");

        return _createRoomPromise;
    }

    /// <summary>
    /// Creates a room named after the local player, which OnCreatedRoom joins by its ServerName.
    /// A private room is hidden from the lobby's room list.
    /// </summary>
    public void PhotonCreateRoom(bool publicRoom, bool crossPlay, int attempts)
    {
        _currentAttempts = attempts;
        _currentPublic = publicRoom;
        _currentCrossplay = crossPlay;
        // The room name is the nickname plus a dash and a four-digit number from 1000 to 9999, so
        // the nickname "Pilot" may give "Pilot-4821".
        _roomNameCached = PhotonNetwork.NickName + "-" + Random.Range(1000, 10000);

        // Only the keys in CustomRoomPropertiesForLobby appear on room list entries in the lobby,
        // which lets browsing clients read name, privacy, limit and hub state without joining.
        RoomOptions options = new RoomOptions
        {
            MaxPlayers = MaxPlayers,
            IsVisible = publicRoom,
            IsOpen = true,
            CustomRoomProperties = new Hashtable
            {
                { RoomVariable.ServerName, _roomNameCached },
                { RoomVariable.IsPrivate, !publicRoom },
                { RoomVariable.PlayerLimit, MaxPlayers },
                { RoomVariable.inHub, true }
            },
            CustomRoomPropertiesForLobby = new[] { RoomVariable.ServerName, RoomVariable.IsPrivate, RoomVariable.PlayerLimit, RoomVariable.inHub }
        };
        PhotonNetwork.CreateRoom(_roomNameCached, options, _lobby);
    }

    /// <summary>
    /// Joins the new room by its ServerName through JoinRoom, with photonReady false while the join
    /// runs. Whichever way that join ends, it restores photonReady, cancels quick play, and settles
    /// and clears the create promise.
    /// </summary>
    public override void OnCreatedRoom()
    {
        Main.photonReady = false;
        string cachedRoom = GetCurrentRoomName();
        _joinRoomPromise = new Promise();
        JoinRoom(cachedRoom).Then(() =>
        {
            Main.photonReady = true;
            MainMenuService.Instance.CancelQuickPlay();
            _createRoomPromise.Resolve();
            _createRoomPromise = null;
        }).Catch(error =>
        {
            Main.photonReady = true;
            MainMenuService.Instance.CancelQuickPlay();
            _createRoomPromise.Reject(error);
            _createRoomPromise = null;
        });
    }

    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        Debug.LogError("CreateRoom has failed: " + returnCode + " - " + message);
    }

    /// <summary>
    /// With a region, both promises are created before ConnectToRegion, which returns
    /// _connectToRegionPromise and may resolve it at once when already in that region. The Photon
    /// join is sent only after that promise resolves, and a failed switch rejects the join here.
    /// Without a region, the join goes to the current region. Otherwise the returned promise is
    /// settled by OnJoinedRoom or OnJoinRoomFailed.
    /// </summary>
    public IPromise JoinRoom(string roomName, string regionName = "")
    {
        if (!string.IsNullOrEmpty(regionName))
        {
            _connectToRegionPromise = new Promise();
            _joinRoomPromise = new Promise();
            ConnectToRegion(regionName).Then(() =>
            {
                PhotonNetwork.JoinRoom(roomName);
            }).Catch(onError =>
            {
                MainMenuService.Instance.CancelQuickPlay();
                _joinRoomPromise.Reject(new Schemas.ErrorResponse()
                {
                    ErrorMessage = "Join Room Failed"
                });
                _joinRoomPromise = null;
            });

            // Any progress report on the region promise shows the region name in the menu;
            // ConnectToRegion and OnPingComplete both report 1.
            _connectToRegionPromise.Progress(progress =>
            {
                MainMenuService.Instance.UpdateTextFoundRegion(regionName);
            });

            ConnectingVisual.Instance.isHosting = false;
            ConnectingVisual.Instance.Show();
            ConnectingVisual.Instance.UpdateText("CONNECTING");

            return _joinRoomPromise;
        }

        _joinRoomPromise = new Promise();
        PhotonNetwork.JoinRoom(roomName);
        return _joinRoomPromise;
    }

    /// <summary>
    /// Callers receive only a generic "Join Room Failed" ErrorResponse; Photon's return code and
    /// message are not passed on.
    /// </summary>
    public override void OnJoinRoomFailed(short returnCode, string message)
    {
        MainMenuService.Instance.CancelQuickPlay();
        _joinRoomPromise.Reject(new Schemas.ErrorResponse()
        {
            ErrorMessage = "Join Room Failed"
        });
        _joinRoomPromise = null;
    }

    /// <summary>
    /// Runs through Async.Timeout with zero delay, and only when a join promise is pending, so a
    /// room entered without JoinRoom does nothing here. The promise is copied to a local because
    /// the field is cleared inside the progress callback. The menus, chat and photonReady update
    /// right away, without waiting for the progress data.
    /// </summary>
    public override void OnJoinedRoom()
    {
        Async.Timeout(() =>
        {
            if (_joinRoomPromise != null)
            {
                Promise joinRoomPromise = _joinRoomPromise;
                UserProgressionService.RequestProgressData().Then(progressData =>
                {
                    RoomEntered roomEntered = new RoomEntered();
                    roomEntered.Region = PhotonNetwork.NetworkingClient.RegionHandler.BestRegion.Code;
                    roomEntered.Server = PhotonNetwork.CurrentRoom.Name;
                    // The random seed comes from the lobby name's string hash (the default lobby has
                    // no name). On .NET Core string hashes are randomized per process, so clients
                    // can disagree on this seed.
                    roomEntered.RandomSeed = (PhotonNetwork.CurrentLobby.Name ?? string.Empty).GetHashCode();
                    AdventureRoomManager.Instance.NewRoomEnteredAsync(roomEntered, false);
                    _joinRoomPromise = null;

                    // Only the master client starts out ready to go.
                    if (PhotonNetwork.IsMasterClient)
                    {
                        PlayerList.Instance.isReadyToGo = true;
                    }
                    else
                    {
                        PlayerList.Instance.isReadyToGo = false;
                    }
                    joinRoomPromise.Resolve();
                }).Catch(error =>
                {
                    joinRoomPromise.Reject(error);
                });

                Main.photonReady = true;
                MainMenuService.Instance.CancelQuickPlay();
                MailWindow.Instance.ClosePanel();
                
                ChatListWindow.Instance.OpenWindow(true);
                OnLobbyStateChanged?.Invoke(true);

                ConnectingVisual.Instance.Hide();
            }
        }, 0);
    }

    /// <summary>
    /// Each call replaces _leaveRoomPromise with a new promise before asking Photon to leave.
    /// </summary>
    public IPromise LeaveRoom()
    {
        _leaveRoomPromise = new Promise();
        PhotonNetwork.LeaveRoom();

        return _leaveRoomPromise;
    }

    /// <summary>
    /// True only when the local inGame property is true and the current room is not private; it
    /// needs a current room.
    /// </summary>
    public bool ReadyToReceiveGameInvite()
    {
        Debug.Log("Photon PlayerProperty.inGame: " + GetPlayerProperty<bool>(PlayerProperty.inGame));
        Debug.Log("Photon GetCurrentRoomPrivate: " + GetCurrentRoomPrivate());
        return GetPlayerProperty<bool>(PlayerProperty.inGame) && !GetCurrentRoomPrivate();
    }

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
    }

    /// <summary>
    /// Photon room list updates are deltas: entries flagged RemovedFromList are dropped from the
    /// cache, and every other entry is added or replaces the one with the same name. A delta with
    /// room A removed and room B changed leaves B's new info and no A. Listeners receive the delta,
    /// not the merged cache, and the cache must already hold a dictionary.
    /// </summary>
    public void UpdateCachedRoomList(List<RoomInfo> roomList)
    {
        foreach (RoomInfo roomInfo in roomList)
        {
            if (roomInfo.RemovedFromList)
            {
                if (_cachedRoomList.ContainsKey(roomInfo.Name))
                    _cachedRoomList.Remove(roomInfo.Name);
                continue;
            }

            if (!_cachedRoomList.TryAdd(roomInfo.Name, roomInfo))
            {
                _cachedRoomList[roomInfo.Name] = roomInfo;
            }
        }

        OnRoomsUpdated?.Invoke(roomList);
    }

    public Dictionary<string, RoomInfo> GetCachedRoomList()
    {
        return _cachedRoomList;
    }

    /// <summary>
    /// Joining the lobby is what makes Photon send room list updates.
    /// </summary>
    public void OnSetAsRoomSource()
    {
        PhotonNetwork.JoinLobby();
    }

    public void OnEvent(EventData photonEvent)
    {
        switch (photonEvent.Code)
        {
            default:
                break;
        }
    }

    /// <summary>
    /// Clearing photonStatus also stops AutoConnectIfDisconnected from counting until
    /// OnConnectedToMaster sets it again.
    /// </summary>
    public override void OnDisconnected(DisconnectCause cause)
    {
        MainMenuService.Instance.ShowPingErrorState();
        Main.photonStatus = false;
        OnLobbyStateChanged?.Invoke(false);
        Debug.Log("Photon OnDisconnected");
    }


    /// <summary>
    /// No open room to join: quick play ends and the no-rooms popup says so.
    /// </summary>
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        MainMenuService.Instance.CancelQuickPlay();
        MenuScreenController.Instance.ShowNoRoomsAvailablePopup(message);
    }

    public override void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
        _ = KickBlockedPlayer(newPlayer);
    }
    /// <summary>
    /// The joining player's userID property string is hashed to the int key that the block check
    /// uses. A blocked player is disconnected, which Photon only lets the master client do. A
    /// player who is not blocked is checked again two seconds later, and each further negative
    /// result schedules another check while this object runs coroutines.
    /// </summary>
    public async Task KickBlockedPlayer(Photon.Realtime.Player newPlayer)
    {
        int userID = newPlayer.CustomProperties[PlayerProperty.userID].ToString().GetHashCode();
        
        bool isUserBlocked = await UserService.IsPlayerBlockedGetResult(userID);
        if (isUserBlocked)
        {
            PhotonNetwork.CloseConnection(newPlayer);
        }
        else
        {
            StartCoroutine(DelayKickBlockedPlayer(newPlayer));
        }
    }

    // Patch for not knowing why the player userid custom property being read nulls sometimes.
    public System.Collections.IEnumerator DelayKickBlockedPlayer(Photon.Realtime.Player newPlayer)
    {
        yield return new WaitForSeconds(2f);
        _ = KickBlockedPlayer(newPlayer);
    }

    public override void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
    }

    /// <summary>
    /// Reacts only when ClosedRoomID is among the changed keys. The UI hides when that value is at
    /// most CGVersionNumber.number, so with a number of 14 a value of 12 or 14 hides it and 15 does
    /// not.
    /// </summary>
    public override void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
        if (propertiesThatChanged.TryGetValue(RoomVariable.ClosedRoomID, out object closed))
        {
            if (((int)closed) <= CGVersionNumber.number)
            {
                UIManagers.Instance.HideUI();
            }
        }
    }

    public override void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
    {
    }

    /// <summary>
    /// Returns an empty list until Photon has region data.
    /// </summary>
    public List<Region> GetAllAvailableRegions()
    {
        var hasLoadedRegions = PhotonNetwork.NetworkingClient.RegionHandler?.EnabledRegions;
        return hasLoadedRegions ?? new List<Region>();
    }

    public string CleanRegionString(string region)
    {
        if (region.Contains('/'))
        {
            region = region.Substring(0, region.LastIndexOf('/'));
        }

        return region;
    }

    /// <summary>
    /// Returns the enabled region whose code equals the cleaned cloud region, or null when none
    /// matches.
    /// </summary>
    public Photon.Realtime.Region CurrentRegion()
    {
        return PhotonNetwork.NetworkingClient.RegionHandler.EnabledRegions.Find((region) =>
            CleanRegionString(PhotonNetwork.CloudRegion) == region.Code);
    }

    /// <summary>
    /// Expects the caller to have assigned _connectToRegionPromise first, as JoinRoom does. The
    /// region ID is compared with the raw CloudRegion text. On a match the promise resolves at
    /// once; otherwise targetRegion is recorded and Photon disconnects, leaving the promise pending
    /// until OnPingComplete resolves it.
    /// </summary>
    public IPromise ConnectToRegion(string regionId)
    {
        if (regionId == PhotonNetwork.CloudRegion)
        {
            Debug.Log($"Photon: Already in region ${regionId}");
            _connectToRegionPromise.ReportProgress(1f);
            _connectToRegionPromise.Resolve();
            return _connectToRegionPromise;
        }

        targetRegion = regionId;
        PhotonNetwork.Disconnect();
        return _connectToRegionPromise;
    }

    /// <summary>
    /// True while a region promise exists and is still pending.
    /// </summary>
    public bool ConnectingToRegion()
    {
        return _connectToRegionPromise != null && _connectToRegionPromise.CurState == PromiseState.Pending;
    }

    /// <summary>
    /// Skipped when there is no region handler yet, in which case OnPingComplete does not run for
    /// this call.
    /// </summary>
    public void RenewRegionPings()
    {
        PhotonNetwork.NetworkingClient.RegionHandler?.PingMinimumOfRegions(OnPingComplete, "eu");
    }

    /// <summary>
    /// Stores the ping summary and logs each enabled region's code, padded to eight characters,
    /// with its ping. It then saves the stored pings, completes any pending region switch and flags
    /// Update to push the new ping to the menu.
    /// </summary>
    public void OnPingComplete(RegionHandler obj)
    {
        pingSummary = obj.SummaryToCache;
        bool printEnabledServers = true;
        if (printEnabledServers)
        {
            for (int i = 0; i < PhotonNetwork.NetworkingClient.RegionHandler.EnabledRegions.Count; i++)
            {
                Debug.LogError(
                    $"{PhotonNetwork.NetworkingClient.RegionHandler.EnabledRegions[i].Code.PadRight(8, ' ')}: " +
                    $"{PhotonNetwork.NetworkingClient.RegionHandler.EnabledRegions[i].Ping}");
            }
        }
        
        PhotonUserStorage.Pings.Save();
        _connectToRegionPromise?.ReportProgress(1f);
        _connectToRegionPromise?.Resolve();
        _connectToRegionPromise = null;
        invokePingsUpdated = true;
    }

    /// <summary>
    /// Writes x, y, z and w as four 4-byte floats and returns 16, the byte count Photon records for
    /// the payload.
    /// </summary>
    public static short SerializeVector4(StreamBuffer outStream, object customobject)
    {
        Vector4 vo = (Vector4)customobject;

        int index = 0;
        lock (memVector4)
        {
            byte[] bytes = memVector4;
            Protocol.Serialize(vo.x, bytes, ref index);
            Protocol.Serialize(vo.y, bytes, ref index);
            Protocol.Serialize(vo.z, bytes, ref index);
            Protocol.Serialize(vo.w, bytes, ref index);
            outStream.Write(bytes, 0, 4 * 4);
        }

        return 4 * 4;
    }

    public static short SerializeVector3Int(StreamBuffer outStream, object customobject)
    {
        Vector3Int vo = (Vector3Int)customobject;

        int index = 0;
        lock (memVector3Int)
        {
            byte[] bytes = memVector3Int;
            Protocol.Serialize(vo.x, bytes, ref index);
            Protocol.Serialize(vo.y, bytes, ref index);
            Protocol.Serialize(vo.z, bytes, ref index);
            outStream.Write(bytes, 0, 4 * 3);
        }

        return 4 * 3;
    }

    /// <summary>
    /// Reads a fixed 16 bytes whatever the length argument says, in the same x, y, z, w order the
    /// serializer wrote.
    /// </summary>
    public static object DeserializeVector4(StreamBuffer inStream, short length)
    {
        Vector4 vo = new Vector4();
        lock (memVector4)
        {
            inStream.Read(memVector4, 0, 4 * 4);
            int index = 0;
            Protocol.Deserialize(out vo.x, memVector4, ref index);
            Protocol.Deserialize(out vo.y, memVector4, ref index);
            Protocol.Deserialize(out vo.z, memVector4, ref index);
            Protocol.Deserialize(out vo.w, memVector4, ref index);
        }

        return vo;
    }

    public static object DeserializeVector3Int(StreamBuffer inStream, short length)
    {
        Vector3Int vo = new Vector3Int();
        lock (memVector3Int)
        {
            inStream.Read(memVector3Int, 0, 4 * 3);
            int index = 0;
            // Vector3Int components are properties, which cannot be out arguments, so they are
            // read into locals and the vector is built from them.
            Protocol.Deserialize(out int x, memVector3Int, ref index);
            Protocol.Deserialize(out int y, memVector3Int, ref index);
            Protocol.Deserialize(out int z, memVector3Int, ref index);
            vo = new Vector3Int(x, y, z);
        }

        return vo;
    }

    /// <summary>
    /// Identity string sent with the web API ticket request.
    /// </summary>
    public const string AUTH_IDENTITY = "VOIDCREWPHOTONAUTH";
    public static Steamworks.Callback<Steamworks.GetTicketForWebApiResponse_t> authTicketResponseCallback;
    public static Steamworks.HAuthTicket authTicket;

    /// <summary>
    /// Requests a Steam session ticket, which is returned through hAuthTicket and kept in
    /// authTicket. It also requests a web API ticket, whose hex text becomes the task result, or
    /// null when Steam reports anything but OK. The response callback disposes itself after its
    /// first response.
    /// </summary>
    public TaskCompletionSource<string> GetSteamAuthTicket(out Steamworks.HAuthTicket hAuthTicket)
    {
        TaskCompletionSource<string> steamAuthTask = new TaskCompletionSource<string>(TaskContinuationOptions
            .AttachedToParent);
        string sessionTicket;
        byte[] authToken = new byte[2048];
        uint authTokenSize;
        authTicket = Steamworks.SteamUser.GetAuthSessionTicket(authToken, 2048, out authTokenSize);
        Array.Resize(ref authToken, (int)authTokenSize);
        // Bytes become uppercase hex without separators, so 0A FF gives "0A-FF" and then "0AFF";
        // this session-ticket text is replaced in the callback, so only the web API ticket reaches
        // the task.
        sessionTicket = BitConverter.ToString(authToken).Replace("-", "");
        hAuthTicket = authTicket;
        authTicketResponseCallback = Steamworks.Callback<Steamworks.GetTicketForWebApiResponse_t>.Create((callback) =>
        {
            Steamworks.EResult result = callback.m_eResult;

            if (result == Steamworks.EResult.k_EResultOK)
            {
                byte[] webApiToken = new byte[callback.m_cubTicket];
                Array.Copy(callback.m_rgubTicket, webApiToken, callback.m_cubTicket);
                sessionTicket = BitConverter.ToString(webApiToken).Replace("-", "");
                steamAuthTask.SetResult(sessionTicket);
            }
            else
            {
                steamAuthTask.SetResult(null);
            }

            authTicketResponseCallback.Dispose();
            authTicketResponseCallback = null;
        });
        Steamworks.SteamUser.GetAuthTicketForWebApi(AUTH_IDENTITY);
        return steamAuthTask;
    }

    /// <summary>
    /// Cancels an outstanding session ticket and disposes a callback still waiting for its
    /// response.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (authTicket != Steamworks.HAuthTicket.Invalid)
        {
            Steamworks.SteamUser.CancelAuthTicket(authTicket);
            authTicket = Steamworks.HAuthTicket.Invalid;
        }

        if (authTicketResponseCallback != null)
        {
            authTicketResponseCallback.Dispose();
            authTicketResponseCallback = null;
        }
    }
}
