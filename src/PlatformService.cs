/*
 * Connects platform session events to Photon and the menus; Start subscribes to PlatformSession,
 * scene and game state events, and OnDestroy removes the same handlers. An invite is shown at once
 * or held in WaitInvite until the first menu loads. Accepting it sets _wantsToJoin and joins the
 * sender's platform lobby, and the following OnLobbyEntered starts PhotonService.Connect. A
 * platform disconnect, or a suspension while not in offline mode, clears client state, disconnects
 * Photon and reloads the bootstrap scene. Update also keeps friend widgets and presence properties
 * current every frame.
 */
using System;
using System.Threading.Tasks;
using SYSALIN;
using Photon.Pun;
using PlatformAbstractionLayer;
using UI;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class PlatformService : ToolClasses.Singleton<PlatformService>
{
	/// <summary>
	/// Holds only the latest invite received before the first menu loaded; Update runs it once the
	/// menu is up.
	/// </summary>
	public Action WaitInvite;
	/// <summary>
	/// When JoiningGame is set, CheckIfJoinOtherLobby joins currentLobbyID once from Update, and
	/// joinGameChecked latches so later frames skip it.
	/// </summary>
	public bool JoiningGame = false;
	public bool joinGameChecked = false;
	/// <summary>
	/// Last platform lobby created or entered.
	/// </summary>
	public LobbyID currentLobbyID;
	/// <summary>
	/// Set when the player accepts an invite; OnLobbyEnteredTask acts only while it is true and
	/// does not clear it.
	/// </summary>
	public bool _wantsToJoin;
	/// <summary>
	/// Makes OnPlatformDisconnect run its teardown once; entering a lobby clears it again.
	/// </summary>
	public bool _platformDisconnectInvoked = false;
	public bool _waitForLobbyConnectBeforeJoin = false;
	public bool _receivedInviteBlockedPlayer = false;

	public void Start()
	{
		PlatformSession.OnPlatformDisconnect += OnPlatformDisconnect;
		PlatformSession.OnPlatformSessionEntered += OnPlatformSessionEntered;
		PlatformSession.OnLobbyEntered += OnLobbyEntered;
		PlatformSession.OnLobbyCreated += OnLobbyCreated;
		PlatformSession.OnLobbyInvite += OnLobbyInvite;
		PlatformSession.OnGameSuspensionEvent += OnGameSuspensionEvent;
		PlatformSession.OnJoinedLobbyAfterSuspension += OnJoinedLobbyAfterSuspension;
		PlatformSession.OnLoggedInStateChanged += LobbyLoggedIn;

		UnityEngine.SceneManagement.SceneManager.activeSceneChanged += OnSceneChanged;
		SYSALIN.GameLoopStateMachine.GameStateMachine.Instance.OnStateChanged += OnGameStateChanged;
	}

	/// <summary>
	/// Mirrors Start. Removing a handler that OnPlatformDisconnect has already removed has no
	/// effect.
	/// </summary>
	public void OnDestroy()
	{
		PlatformSession.OnPlatformDisconnect -= OnPlatformDisconnect;
		PlatformSession.OnPlatformSessionEntered -= OnPlatformSessionEntered;
		PlatformSession.OnLobbyEntered -= OnLobbyEntered;
		PlatformSession.OnLobbyCreated -= OnLobbyCreated;
		PlatformSession.OnLobbyInvite -= OnLobbyInvite;
		PlatformSession.OnGameSuspensionEvent -= OnGameSuspensionEvent;
		PlatformSession.OnJoinedLobbyAfterSuspension -= OnJoinedLobbyAfterSuspension;
		PlatformSession.OnLoggedInStateChanged -= LobbyLoggedIn;

		UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= OnSceneChanged;
		SYSALIN.GameLoopStateMachine.GameStateMachine.Instance.OnStateChanged -= OnGameStateChanged;
	}

	public void CheckIfJoinOtherLobby()
	{
		if (JoiningGame && !joinGameChecked)
		{
			joinGameChecked = true;
			PlatformSession.JoinLobby(currentLobbyID);
		}
	}

	public void LobbyLoggedIn(bool loggedIn)
	{
	}

	/// <summary>
	/// Stores the ID whatever the success flag says.
	/// </summary>
	public void OnLobbyCreated(bool success, LobbyID lobbyID)
	{
		currentLobbyID = lobbyID;
	}
	
	public void OnLobbyInvite(UserID userID, string platformLobbyID)
	{
		if (Main.firstMenuLoaded == false)
		{
			Debug.Log("Invited to game before main menu is active. ");
			WaitInvite = () => { ShowInvite(userID, platformLobbyID); };
			return;
		}

		ShowInvite(userID, platformLobbyID);
	}

	public void OnLobbyEntered(LobbyID lobbyID, UserID? inviteSender)
	{
		_ = OnLobbyEnteredTask(lobbyID, inviteSender);
	}
	
	/// <summary>
	/// If a Photon room join is already pending, the newly entered platform lobby is left instead.
	/// Otherwise progress data is refreshed, the splash screen gives way to the main menu, and a
	/// Photon connection starts without being awaited.
	/// </summary>
	public async Task OnLobbyEnteredTask(LobbyID lobbyID, UserID? inviteSender)
	{
		_platformDisconnectInvoked = false;
		
		Debug.Log("Lobby Entered: " + lobbyID.ToString());
		Debug.Log("Photon: ConnectToLobby()");
		currentLobbyID = lobbyID;
		
		if (_wantsToJoin)
		{
			if (PhotonService.Instance._joinRoomPromise != null)
			{
				bool result = await PlatformSession.LeaveLobby(lobbyID);
				Debug.Log("Left Lobby: " + result);
				return;
			}
			
			_waitForLobbyConnectBeforeJoin = false;

			UserProgressionService.UpdateProgressData();
			
			if (MainMenuService.Instance.GetActivePanelName() == "SplashWindow")
			{
				MainMenuService.Instance.ShowScreen(MenuActivePanel.MainMenu);
			}

			_ = PhotonService.Instance.Connect();
		}
		
	}

	public void ExecuteJoinLobby()
	{
		
	}

	/// <summary>
	/// Publishes each new platform session ID as a player property.
	/// </summary>
	public void OnPlatformSessionEntered(string sessionID)
	{
		PhotonService.Instance.SetPlatformSessionIDPlayerProperty(sessionID);
	}

	/// <summary>
	/// Tears the session down once. Scene and game state handlers are dropped first, so later scene
	/// and state changes no longer reach this service; the rest runs through Async.Timeout with
	/// zero delay.
	/// </summary>
	public void OnPlatformDisconnect()
	{
		if (_platformDisconnectInvoked)
			return;
		
		_platformDisconnectInvoked = true;

		UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= OnSceneChanged;
		SYSALIN.GameLoopStateMachine.GameStateMachine.Instance.OnStateChanged -= OnGameStateChanged;

		Debug.LogError("PhotonService.Instance.LeaveRoom()");
		Async.Timeout(() =>
		{
			GameObject[] gos = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
			Debug.LogError("=============== GAMEOBJECTS COUNT " + gos.Length + " BEFORE DISCONNECT ==============");
			foreach (GameObject o in gos)
			{
				Debug.LogError("Destroyable: " + o.name + " parent: " + o.transform.parent);
			}
			Debug.LogError("========================================");
			
			// Setting connectInProgress keeps AutoConnectIfDisconnected idle, and it means the
			// Hide branch below is skipped, so the connecting visual stays up.
			Main.connectInProgress = true;
			Main.photonReady = false;
			UserService.SetUserOffline();
			
			Debug.Log("Platform Disconnect - Cleaning Room");
			MainMenuService.Instance.SetCanvasVisible(true);
			MainMenuService.Instance.ShowSinglePanel("MainMenu");
			MainMenuService.Instance.ForceShowInterfaces();

			if (Main.connectInProgress == false)
			{
				ConnectingVisual.Instance.Hide();
			}
			
			// Static fields survive a scene load, so quest, sync, chat, damage number, voice and
			// user caches are cleared here to let the reloaded scene start empty.
			Gameplay.Quests.QuestManager.Instance._questStarted = false;
			
			PhotonService.Instance.pingSummary = "";
			ClosedRoomWindow.hasOpenedOnce = false;
			ObjectSyncClient.transforms.Clear();
			ObjectSyncClient.objects.Clear();
			ObjectSyncClient.positionRequests.Clear();
			ObjectSyncClient.scaleRequests.Clear();
			PlayerList.Instance.ClearList();
			ChatUIHandler.Instance.clearChat();
			ChatListWindow.Instance.ClosePanel();
			ChatList.List.Clear();
			DamageNumberHandler.scoreNumbers.Clear();
			DamageNumberHandler.damageNumbers.Clear();
			PhotonService.Instance._currentPublic = false;
			PhotonService.Instance._currentCrossplay = false;
			QuestUIHandler.updateProgress = false;
			VivoxVoiceAndTextBase.Instance.ClearChatChannel();
			UserService.CurrentServerInJoinSession = "";
			UserArchetypeServerStorage.JoinedById.ForceSetTo("", true);
			
			// Republishes the platform ID and session and resets the common player properties
			// while Photon is still connected.
			PhotonService.Instance.SetPlatformPlayerProperties();
			UserService.ClearLocalCachedUsers();
			
			Photon.Realtime.ConnectionHandler.ResetPingCache();
			VivoxVoiceAndTextBase.Instance.VivoxLogout();
			VivoxVoiceAndTextBase.Instance.VivoxUninitialize();
			
			NotificationService.Instance.ClearNotifications();
			
			PlatformPlayer.CachedUserIDs.Clear();
			
			SettingsManager.ChangeRefreshRate(ModIOCore.Back.Get<int>("VSyncCount"));
			// Photon disconnects after one second and the bootstrap scene loads after two, so the
			// disconnect is issued before the scene is replaced.
			Async.Timeout(PhotonNetwork.Disconnect, 1f);
			Async.Timeout(() =>
			{
				SceneManager.LoadScene(Main.Bootstrap(), LoadSceneMode.Single);
			}, 2f);

		}, 0f);
	}

	/// <summary>
	/// A suspension outside offline mode runs the disconnect teardown. On resume with an online
	/// session, the method fetches the platform user by blocking on GetResult and reinitialises the
	/// session with the trimmed name. If the session is then connected, it rejoins the last lobby.
	/// </summary>
	public void OnGameSuspensionEvent(bool suspended)
	{
		Debug.Log("PlatformSpecificInit: suspension event. suspended: " + suspended);
		if (suspended)
		{
			if (PhotonService.OfflineMode == false)
			{
				OnPlatformDisconnect();
			}
			
			return;
		}

		Debug.Log("PlatformSpecificInit: Re-Joining after suspension");
		if (PlatformSession.SessionType == SessionType.Online)
		{
			User currentPlatformUser = AuthManager.Instance.platformName.GetPlatformService().GetPlatformPlayer().GetUser().GetAwaiter().GetResult();
			PlatformSession.Init(new InitInfo(false, currentPlatformUser.Name.Trim(), UlwaysOnline: true));
			if (Menu_Behaviours.Instance != null)
			{
				Menu_Behaviours.Instance.deviceEmulatorField.text = PhotonNetwork.NickName;
			}

			if (PlatformSession.ConnectionState == ConnectionState.Connected)
			{
				Debug.Log("PlatformSpecificInit: Trying to connect to last lobby");
				PlatformSession.JoinLobby(PlatformSession.CurrentLobbyID); // Try connecting back to old lobby
			}
		}
		else
		{
			Debug.Log("PlatformSpecificInit: No need to re-join as session isn't offline");
		}
	}

	/// <summary>
	/// A failed rejoin falls back to the main menu.
	/// </summary>
	public void OnJoinedLobbyAfterSuspension(bool joined)
	{
		if (!joined)
		{
			Debug.LogError("Failed to join lobby after suspension... Showing menu");
			MainMenuService.Instance.ShowScreen(MenuActivePanel.MainMenu);
		}
		else
		{
			Debug.Log("PlatformSpecificInit: Re-Joined after suspension");
		}
	}

	/// <summary>
	/// Looks up the sender's name by blocking on the platform call, then acts on the value the
	/// invite prompt reports. 0 prompts an invite to the sender, and 1 accepts by setting
	/// _wantsToJoin and joining the sender's lobby. Any other value rejoins currentLobbyID.
	/// </summary>
	public void ShowInvite(UserID userID, string platformLobbyID)
	{
		Debug.Log("Showing invite: " + userID);
		string senderName = AuthManager.Instance.platformName.GetPlatformService().GetUserFromUserID(userID.ToString()).GetAwaiter().GetResult().Name;
		MainMenuService.Instance.ShowInvite(senderName).Progress(result =>
		{
			if (result == 0f)
			{
				ModIOMessenger.ShowMessage("PromptInviteMessage");
				// Each branch removes OnLobbyEntered around its platform call and adds it back
				// afterwards, so an entry raised during the call itself is not handled here and a
				// single subscription remains.
				PlatformSession.OnLobbyEntered -= OnLobbyEntered;

				User user = AuthManager.Instance.platformName.GetPlatformService()
					.GetUserFromUserID(userID.ToString()).GetAwaiter().GetResult();

				PlatformSession.PromptInvite(userID);
				PlatformSession.OnLobbyEntered += OnLobbyEntered;
				Debug.Log("Sent user invite to " + user.Name);
			}
			else if (result == 1f)
			{
				PlatformSession.OnLobbyEntered -= OnLobbyEntered;
				_wantsToJoin = true;
				PlatformSession.JoinLobby(platformLobbyID);
				PlatformSession.OnLobbyEntered += OnLobbyEntered;
			}
			else
			{
				PlatformSession.OnLobbyEntered -= OnLobbyEntered;
				PlatformSession.JoinLobby(currentLobbyID);
				PlatformSession.OnLobbyEntered += OnLobbyEntered;
			}
		});

		Debug.Log("RecievedInvite: " + userID);
	}

	public void OnSceneChanged(Scene arg0, Scene arg1)
	{
		// Build index 1 only logs the local player's state.
		if (arg1.buildIndex == 1)
		{
			Photon.Realtime.Player local = PhotonNetwork.LocalPlayer;
			Debug.Log("Photon LocalPlayer: " + local.IsLocal + " Master: " + local.IsMasterClient);
		}
	}
	
	public void OnGameStateChanged(SYSALIN.GameLoopStateMachine.IState oldState, SYSALIN.GameLoopStateMachine.IState newState)
	{
		// The room is marked in the hub only in the platform lobby state. Every state change
		// writes the property, so it needs a current room.
		if (newState is SYSALIN.GameLoopStateMachine.PlatformGameLobbyState)
		{
			PhotonService.Instance.SetCurrentRoomInHub(true);
		}
		else
		{
			PhotonService.Instance.SetCurrentRoomInHub(false);
		}
	}

	/// <summary>
	/// Runs every frame. An invite kept until the first menu came up is shown then. It searches
	/// the scene for UIPlayerList once per friend, and marks the local platform user dirty only
	/// when some presence property actually changed.
	/// </summary>
	public void Update()
	{
		CheckIfJoinOtherLobby();

		if (Main.firstMenuLoaded && WaitInvite != null)
		{
			// The field is cleared before the call, so an invite stored while it runs is kept for
			// a later frame.
			Action waitingInvite = WaitInvite;
			WaitInvite = null;
			waitingInvite();
		}

		if (AuthManager.hasPlatformService && PhotonNetwork.IsConnectedAndReady)
		{
			User[] friendsArray = PlatformFriends.GetAll();
			bool myJsonIsDirty = false;

			foreach (User friend in friendsArray)
			{
				UIPlayerList playerList = FindObjectOfType<UIPlayerList>();
				PlayerWidget playerWidget = playerList != null ? playerList.FindWidgetForPlayer(friend) : null;

				if (playerWidget != null)
				{
					// Join is enabled when the friend is online and the local room, if any, is not
					// full. In a room holding 6 of 6 players it is disabled and the avatar shows
					// instead.
					playerWidget.Join.interactable = PlatformSession.IsUserOnline(friend.UserID) && !(PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom.PlayerCount == PhotonNetwork.CurrentRoom.MaxPlayers);
					playerWidget.ProfileAvatar.gameObject.SetActive(!playerWidget.Join.interactable);
				}

				if (ModIOCore.Back.Get<bool>("UIDebugMode") == true && playerWidget != null)
				{
					if (string.IsNullOrEmpty(PhotonService.Instance.pingSummary) == false)
					{
						playerWidget.UpdatePingDescription(PhotonService.Instance.pingSummary);
					}

					// With UIDebugMode on, this reads the room player only while in a room.
					PlayerUnitVariables playerUnit = PhotonNetwork.InRoom ? PlayerList.GetPlayerUnitVariablesFromPlayer(PhotonNetwork.CurrentRoom.GetPlayer(Utility_Photon.GetPlayerNumberFromUserID(friend.UserID))) : null;

					if (playerUnit != null)
					{
						playerWidget.UpdateAsGameHost(playerUnit.isGameHost, playerUnit.playerNumber);
						playerWidget.UpdateActionStatus(playerUnit.isReady, playerUnit.playerNumber);
						playerWidget.UpdateTextStatus((string)PhotonNetwork.CurrentRoom.Players[playerUnit.playerNumber].CustomProperties[PlayerProperty.gameStatus]);

						playerWidget.gameObject.SetActive(true);
					}
					else if (PhotonNetwork.InRoom)
					{
						// In a room, a friend with no player unit is hidden; outside a room the
						// widget keeps its current state.
						playerWidget.gameObject.SetActive(false);
					}
				}

				// These presence values are written onto each friend's User, and SetProperty
				// returning true marks a change. A single change is enough to dirty the local user
				// after the loop. The player count value is empty outside a room and reads
				// "PlayerCount: 3" in a room of three.
				if (friend.SetProperty(PlayerProperty.lastGamePlayed, PlayerProperty.steam + "/" + ModIOCore.Back.Get<string>("LastGamePlayed")) == true)
				{
					myJsonIsDirty = true;
				}

				if (friend.SetProperty(PlayerProperty.lastServerIDUsedToJoinGame, "Last Game Server ID: " + ModIOCore.Back.Get<int>("LastGameServerIDUsedToJoinGame").ToString()) == true)
				{
					myJsonIsDirty = true;
				}

				if (friend.SetProperty(PlayerProperty.appVersion, "App Version: " + ApplicationVersion.GetAppVersion()) == true)
				{
					myJsonIsDirty = true;
				}

				// Set Game Mode
				if (friend.SetProperty(PlayerProperty.inGame, PhotonNetwork.InRoom ? "In Game" : "Browsing") == true)
				{
					myJsonIsDirty = true;
				}

				// Set player count
				if (friend.SetProperty(PlayerProperty.numPlayers, PhotonNetwork.InRoom ? "PlayerCount: " + PhotonNetwork.CurrentRoom.PlayerCount : "") == true)
				{
					myJsonIsDirty = true;
				}
			}

			if (myJsonIsDirty == true)
			{
				UserService.LocalUserPlatform.SetDirty();
			}
		}
	}
}
