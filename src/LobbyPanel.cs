using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UIElements;
using Photon.Pun;
using Photon.Realtime;
using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.Character.Abilities;
using PlatformAbstractionLayer;
using UI.Core;
using UI.Settings;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Profile;
using SYSALIN.Client;

public partial class LobbyPanel : IInRoomCallbacks, IDisposable
{
    public const string SHOW_CONFIG = "lobby-config__show";
    public const string LEADER = "lobby-leader";
    public const string SELF = "lobby-self";
    public const string HUD_LEADER = "player-hud__leader";
    public const string BLOCKED = "blocked-player";
    public const string SPEAKING = "player-speaking";
    public const string MIC_SPEAKING = "voip-icon__speaking";
    public const string MIC_OFF = "voip-icon__off";
    public const string MIC_MUTED = "voip-icon__muted";
    public partial class LobbyBuddy
    {
        public VisualElement Root;
        public VisualElement Icon;
        public Label Name;
        public Label MicLabel;
        public StateVE VoipIcon;
        public PlatformIcon PlatformIcon;
        public SelectableVE PlayerActionsMenuToggle;
        public VisualElement ActionsMenuContainer;
        public Toggle Mic;
        public Button ReportButton;
        public Button BlockButton;
        public Button UnblockButton;
        public Button KickButton;
        public Button ProfileButton;
        public FocusCallbackVE MicToggleFocusCallback;
        public FocusCallbackVE ActionMenuFocusCallback;
        public Action<Player> ActionsMenuOpened;
        public NavigatorVE ActionMenuNav;
        public IconAnimator _iconAnim;
        public readonly bool _isSelf;
        public bool _mutedRemote = false;
        public bool _blocked = false;
        public bool Blocked
        {
            get
            {
                return _blocked;
            }
            set
            {
                _blocked = value;
                if (_blocked)
                    _player.SetCustomProperties(new Hashtable{ { GameOptions.LOBBY_PROP_WHO_BLOCKED, _blocked }, { GameOptions.LOBBY_PROP_IS_SPEAKING, false } });
                else
                    _player.SetCustomProperties(new Hashtable{ { GameOptions.LOBBY_PROP_WHO_BLOCKED, _blocked } });
            }
        }
        public Player _player;
        public void OnActionsMenuClicked() { if (ActionMenuNav.IsOpen()) CloseActionsMenu(); else { ActionsMenuContainer.SetOpacity(1f); PlayerActionsMenuToggle.TestPlayerActionsMenuOpened(); ActionsMenuOpened?.Invoke(_player); ActionMenuNav.Open(); } }
        public void RefreshBlockUnblockButton() { if (GamesNetworkManager.Instance.LocalPlayFabIsBlocked(_player.UserId)) { BlockButton.Hide(); UnblockButton.Show(); } else { BlockButton.Show(); UnblockButton.Hide(); } }
        public void MicrophoneMuteChanged(string cloudID, bool state) { if (_player.CloudID() != cloudID) return;  Mic.SetValueWithoutNotify(!state); if (_isSelf) UpdateMic(!state); }
        public void MuteStateChanged(string cloudID, bool state) { if (_player.CloudID() != cloudID || _isSelf) return; MicLabel.SetMicReady(state); }
        public void OnJoined(string cloudID) { if (_player.CloudID() != cloudID || _isSelf) return; MicLabel.SetMicReady(true); }
        public void UpdateMic(bool muted) { if (_isSelf) MicLabel.SetMicReady(muted); }
        public void UpdateMicLabel() { MicLabel.SetMicReady(_isSelf || _mutedRemote); }
        public void MicTogglePressed(ChangeEvent<bool> evt) { if (VoipManager.Instance.Muted == evt.newValue) return; VoipManager.Instance.ChangeMute(); }
        public void ProjectionChanged(SYSALIN.Client.PlayerData.ProjectionCosmetic playerProjection) { VoipIcon.Icon.RemoveFromClassList(playerProjection.ProjectionCosmeticType.ToString().ToLower()); VoipIcon.Icon.AddToClassList(playerProjection.ProjectionCosmeticTypeString.ToLower()); }
        public void ProjectionColorChanged(ProjectionColorCosmetic preset) { VoipIcon.Icon.style.unityBackgroundImageTintColor = preset.Color; }
        public void CloseActionsMenu() { ActionsMenuContainer.SetOpacity(0f); PlayerActionsMenuToggle.TestPlayerActionsMenuClosed(); ActionMenuNav.Close(); }
        public void Dispose()
        {
            _iconAnim?.Dispose();
            ActionsMenuContainer.SetOpacity(0.0f);
            PlayerActionsMenuToggle.TestPlayerActionsMenuClosed();
            Icon.RemoveProjectionCosmetics();
        }
    }
    public VisualElement _root, _playersContainer, _configPanel, _configButton;
    public TextField _lobbyNameField;
    public Toggle _privateGameToggle, _crossplayToggle, _playerNamesToggle;
    public VisualTreeAsset _lobbyBuddyPrefab;
    public MutatorsElementListVE _mutatorsElementList;
    public Button _inviteFriendsButton, _getJoinCodeButton;
    public Label _playerLimitLabel;
    public SliderIntSettingEntryVE _playerLimitVE;
    public GridScrollView _playerScrollView;
    public Dictionary<Player, LobbyBuddy> _lobbyBuddies;
    public readonly AutoUnsubscribeCollection _listener = new();
    public bool _LobbyPanelOpen, _hostBlocked, _canSetPhotonRoomName;
    public void OnEnter()
    {
        RefreshMutatorsFromHub();
        _lobbyNameField.RegisterCallback<FocusInEvent>(OnLobbyNameFocused);
        _lobbyNameField.RegisterCallback<FocusOutEvent>(OnLobbyNameChanged);

        if (GameOptions.CanRefreshMutatorsFromHub)
            PhotonNetwork.CurrentRoom.SetCustomProperties(GameOptions.RefreshMutatorsFromHubProps());

        _playerScrollView.InitializeGrid();
        _playerScrollView.SelectRow(0);
        _lobbyNameField.value = QuickMatch.GameModeNameClean;
        _configButton.Toggle(QuickMatch.ShowConfiguration);
        GamesNetworkManager.Instance.OnActionMenuOpened.AddListener(OnActionMenuOpened);
        PlayerListManager.Instance.InvitableFriends.PlayerHeadCreated += OnPlayerEnteredRoom;
        _playersContainer.schedule.Execute(EnableDisableFields);

        _inviteFriendsButton.ConfigButtonSfx(selectable: false, interactable: true);
        if (VoipManager.Instance.CanClipHost && !VoipManager.Instance.Muted) VoipManager.Instance.ChangeMute();

        MenuFramework.Instance.ToggleMenuTopLevel("Lobby Panel", true);
    }
    public void OnExit()
    {
        AutoUnsubscribeCollection.Unsubscribe(_listener);
        if (GameOptions.CanRefreshMutatorsFromHub) PhotonNetwork.CurrentRoom.SetCustomProperties(GameOptions.NoRefreshMutatorsFromHubProps());

        _lobbyBuddies.Values.ForEach(player => player.Dispose());
        GamesNetworkManager.Instance.OnActionMenuOpened.RemoveAllListeners();
        PlayerListManager.Instance.InvitableFriends.PlayerHeadCreated -= OnPlayerEnteredRoom;
        _playersContainer.schedule.Execute(EnableDisableFields);
        MenuFramework.Instance.ToggleMenuTopLevel("Lobby Panel", false);
    }
    public void RefreshMutatorsFromHub() { if (!GameOptions.CanRefreshMutatorsFromHub) return; _mutatorsElementList.RefreshMutatorsFromHub(); }
    public void OnVirtualKeyboardTextInputted(string keyboardInput) { _lobbyNameField.value = keyboardInput; _canSetPhotonRoomName = true; OnLobbyNameChanged(FocusOutEvent.GetPooled()); }
    public void Reset()
    {
        _playerScrollView.InitializeGrid();
        _playerScrollView.SelectRow(0);

        _lobbyBuddies.ForEach(player => player.Value.Dispose());
        _playersContainer.Clear();
        _lobbyBuddies = new Dictionary<Player, LobbyBuddy>();
    }
    public async Task UpdateRoomName()
    {
        bool completed = await Account.SetPhotonRoomName(_lobbyNameField.value);
    }
    public void CensorRoomName(FocusOutEvent evt) { string newName = GamesFilter.MaskProfanity(_lobbyNameField.value); _lobbyNameField.value = newName; }
    public void Initialize()
    {
        Reset();
        PlayerListManager.Instance.ReloadFriends(() =>
        {
            //Add yourself to the room first!
            AddPlayerToPanel(PhotonNetwork.LocalPlayer);

            //then add the player members
            foreach (Player player in PhotonNetwork.PlayerListOthers)
                AddPlayerToPanel(player);
        });
    }
    public void AddPlayerToPanel(Player player)
    {
        if (_lobbyBuddies.ContainsKey(player))
            return;
        Debug.Log("adding player:" + player.NickName);

        var lobbyBuddyVe = _lobbyBuddyPrefab.CloneTree();
        var lobbyBuddy = new LobbyBuddy(player == PhotonNetwork.LocalPlayer, lobbyBuddyVe.Q<VisualElement>("root"));
        var cloudID = player.CloudID();

        GamesNetworkManager.Instance.CallOnNickNameChanged(player, action =>
        {
            lobbyBuddyVe.Q<Label>("lobby-buddy__name").text = player.NickName;
            lobbyBuddyVe.Q<PlatformIcon>().Show();
        });

        lobbyBuddy._player = player;
        lobbyBuddy.RefreshBlockUnblockButton();
        lobbyBuddy.MuteStateChanged(cloudID, CloudVoipManager.Instance.CloudUserStates[cloudID].MicState == RawMicChatState.Unmuted);

        #region actions & input binding
        lobbyBuddy.PlayerActionsMenuToggle.RegisterCallback<PointerUpEvent>(_ => lobbyBuddy.OnActionsMenuClicked());
        lobbyBuddy.ProfileButton.clicked += () => OpenPlayerProfile(player);
        lobbyBuddy.ReportButton.clicked += () => ReportPlayer(player);
        lobbyBuddy.BlockButton.clicked += () => BlockPlayer(player);
        lobbyBuddy.UnblockButton.clicked += () => UnBlockPlayer(player);
        lobbyBuddy.KickButton.clicked += () => KickPlayer(player);
        lobbyBuddy.Mic.RegisterValueChangedCallback(ev => lobbyBuddy.MicTogglePressed(ev));
        lobbyBuddy.MicToggleFocusCallback = new FocusCallbackVE(lobbyBuddy.Mic, new VisualElement[] { lobbyBuddy.ProfileButton }, new VisualElement[] { lobbyBuddy.BlockButton, lobbyBuddy.UnblockButton, lobbyBuddy.KickButton }, () => { lobbyBuddy.CloseActionsMenu(); });
        lobbyBuddy.ActionMenuFocusCallback = new FocusCallbackVE(lobbyBuddy.PlayerActionsMenuToggle, new VisualElement[] { lobbyBuddy.ProfileButton }, new VisualElement[] { lobbyBuddy.BlockButton, lobbyBuddy.UnblockButton, lobbyBuddy.KickButton });

        SYSALIN.Profile.Profile.GetPlayerProjection(player, playerProjection => CloudState.Instance.AttemptRefresh(() => lobbyBuddy.ProjectionChanged(playerProjection)));
        SYSALIN.Profile.Profile.GetPlayerProjectionColor(player, projectionColorPreset => CloudState.Instance.AttemptRefresh(() => lobbyBuddy.ProjectionColorChanged(projectionColorPreset)));
        GamesNetworkManager.Instance.CallOnCosmeticChanged(player, action => SYSALIN.Profile.Profile.GetPlayerProjection(player, playerProjection => { lobbyBuddy.ProjectionChanged(playerProjection); lobbyBuddy.MicLabel.SetMicActive(false); }));
        GamesNetworkManager.Instance.CallCosmeticProjectionColorChanged(player, action => SYSALIN.Profile.Profile.GetPlayerProjectionColor(player, projectionColorPreset => { lobbyBuddy.ProjectionColorChanged(projectionColorPreset); lobbyBuddy.MicLabel.SetMicActive(false); }));

        CloudVoipManager.Instance.MicrophoneMuteChanged += lobbyBuddy.MicrophoneMuteChanged;
        CloudVoipManager.Instance.MuteStateChanged += lobbyBuddy.MuteStateChanged;
        CloudVoipManager.Instance.Joined += lobbyBuddy.OnJoined;

        player.GetPlayFabID(playFabId => GamesNetworkManager.Instance.CallInGroupBlockList(() =>
        {
            bool isBlocked = GamesNetworkManager.Instance.LocalPlayFabIsBlocked(playFabId);
            bool isWhoBlocked = bool.Parse(player.GetCustomPropertyValue(GameOptions.LOBBY_PROP_WHO_BLOCKED));
            if (!isBlocked && !isWhoBlocked) return;

            PlayerBlockStateChanged(playFabId, isBlocked ? true : isWhoBlocked); }
        ));
        #endregion

        _playerScrollView.AddItem(lobbyBuddyVe);
        _lobbyBuddies.Add(player, lobbyBuddy);

        lobbyBuddyVe.Q<PlatformIconVE>().ConfigPlatformLabel(player.UserId);

        if (player.IsMasterClient)
            GamesNetworkManager.Instance.CallGetRoomHostPlayer(SetPlayerHost);
    }
    public void RemoveAll() => _lobbyBuddies.Keys.ToArray().ForEach(player => RemovePlayerFromPanel(player));
    public void RemovePlayerFromPanel(Player player)
    {
        LobbyBuddy lb = _lobbyBuddies[player];
        CloudVoipManager.Instance.MicrophoneMuteChanged -= lb.MicrophoneMuteChanged;
        CloudVoipManager.Instance.MuteStateChanged -= lb.MuteStateChanged;
        CloudVoipManager.Instance.Joined -= lb.OnJoined;
        CloudVoipManager.Instance.SetMasterMute();
        _lobbyBuddies[player].Dispose();
        _lobbyBuddies.Remove(player);
    }
    public void ReportPlayer(Player player) { GamesNetworkManager.Instance.CallReportPlayer(player); _lobbyBuddies[player].CloseActionsMenu(); }
    public void BlockPlayer(Player player) { player.GetPlayFabID(playFabID => GamesNetworkManager.Instance.CallBlockPlayer(playFabID, (success, didBlock) => { if (success) _lobbyBuddies[player].Blocked = didBlock; }, (error) => UiManager.Instance.ErrorModals.OnSpawnGenericErrorModal())); MenuSfxManager.Instance.PlayConfirmPurchase(); }
    public void UnBlockPlayer(Player player) { GamesNetworkManager.Instance.CallUnBlockPlayer(player); MenuSfxManager.Instance.PlayConfirmPurchase(); }
    public void KickPlayer(Player player)
    {
        UnityEngine.Object.FindAnyObjectByType<UgcRoom>().KickPlayer(player.UserId);
    }
    public void OpenPlayerProfile(Player player) => GamesNetworkManager.Instance.CallOpenPlayerProfile(player);
    public void PlayerBlockStateChanged(string playFabID, bool blocked)
    {
        foreach (LobbyBuddy player in _lobbyBuddies.Values)
            player._player.GetPlayFabID(id => { if (id == playFabID) { player.Blocked = blocked; player.RefreshBlockUnblockButton(); } });
    }
    public void SetPlayerHost(Player player)
    {
        foreach (LobbyBuddy buddy in _lobbyBuddies.Values)
            buddy.Name.parent.EnableInClassList(LEADER, player == buddy._player);
        MenuSfxManager.Instance.PlayConfirmPurchase();
    }
    public void SpeechDetected(string cloudID, bool isSpeaking)
    {
        foreach (LobbyBuddy lBuddy in _lobbyBuddies.Values)
        {
            if (lBuddy._player.CloudID() == cloudID)
            {
                lBuddy.VoipIcon.SetVisibility(isSpeaking ? StateVisibility.Visible : StateVisibility.Hidden);
                return;
            }
        }
    }
    public void ScrollToElement(VisualElement viewElement, VisualElement focusedElement, FocusCallbackVE callbackElement)
    {
        MainMenu.Instance.JoinPrivateGamePanel.Root.schedule.Execute(() =>
        {
            callbackElement.LeftToRight();
            MainMenu.Instance.JoinPrivateGamePanel.Navigator.SetFocus(focusedElement);
        }).StartingIn(150);
    }
    public void OnLobbyNameChanged(FocusOutEvent evt)
    {
        if (!_canSetPhotonRoomName)
            return;
        _canSetPhotonRoomName = false;
        UpdateRoomName();
    }
    public void OnLobbyNameFocused(FocusInEvent evt) => _canSetPhotonRoomName = true;
    public void OnPlayerNamesToggleChanged(ChangeEvent<bool> evt) { GamesNetworkManager.Instance.SetPlayerFacingUserID(evt.newValue ? CloudState.Instance.GetMyNetworkId() : "", null); }
    public void OnGetJoinCodeClicked() => MenuPanelLayering.Instance.Push(OpenWorldMenu.Instance.EnterJoinCodeMenu);
    public void OnConfigToggled() { QuickMatch.ShowConfiguration = !QuickMatch.ShowConfiguration; _configButton.Toggle(QuickMatch.ShowConfiguration); }
    public void OnActionMenuOpened(Player player) { foreach (Player p in _lobbyBuddies.Keys) if (p != player) _lobbyBuddies[p].CloseActionsMenu(); }
    public void OnPlayerLimitChanged(int newLimit) => _playerLimitLabel.text = newLimit.ToString();
    public void OnSettingsChanged() { QuickMatch.Set(_lobbyNameField.value, _privateGameToggle.value ? 1 : 0, _privateGameToggle.value ? 2 : 0); MenuSfxManager.Instance.PlayConfirmPurchase(); }
    public void OnPlayerLimitSelected(int limit)
    {
        QuickMatch.SetPlayerLimit(limit);
        OnSettingsChanged();
    }
    public void OnPlayerEnteredRoom(Player newPlayer) => Initialize();
    public void OnPlayerLeftRoom(Player otherPlayer) => Initialize();
    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { }
    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
        if (!_lobbyBuddies.ContainsKey(targetPlayer)) return;

#if PLATFORM_STEAM
        if (changedProps.ContainsKey(GameOptions.LOBBY_PROP_IS_SPEAKING))
        {
            bool isSpeaking = GamesNetworkManager.GetIsSpeaking(targetPlayer);
            _lobbyBuddies[targetPlayer].VoipIcon.SetVisibility(isSpeaking ? StateVisibility.Visible : StateVisibility.Hidden);
        }
#endif

        if (changedProps.ContainsKey(GameOptions.LOBBY_PROP_WHO_MUTED))
            _lobbyBuddies[targetPlayer].MicLabel.SetMicReady(bool.Parse((string)changedProps[GameOptions.LOBBY_PROP_WHO_MUTED]));
        if (changedProps.ContainsKey(GameOptions.LOBBY_PROP_WHO_BLOCKED))
        {
            _lobbyBuddies[targetPlayer]._blocked = Convert.ToBoolean(changedProps[GameOptions.LOBBY_PROP_WHO_BLOCKED]);
            _lobbyBuddies[targetPlayer].RefreshBlockUnblockButton();
        }
    }
    public void EnableDisableFields()
    {
        _lobbyNameField.value = PhotonNetwork.CurrentRoom.Name;
        _lobbyNameField.SetEnabled(PhotonNetwork.IsMasterClient);
        _lobbyNameField.tooltip = PhotonNetwork.IsMasterClient ? TooltipHelper.TOOLTIP_CHANGE_GAME_NAME : TooltipHelper.TOOLTIP_CANT_CHANGE_GAME_NAME;

        _privateGameToggle.SetEnabled(PhotonNetwork.IsMasterClient);
        _crossplayToggle.SetEnabled(PhotonNetwork.IsMasterClient);
        _playerNamesToggle.SetEnabled(PhotonNetwork.IsMasterClient);

        _mutatorsElementList.EnableFields();

        _playerLimitVE.SetEnabled(PhotonNetwork.IsMasterClient);
        _playerLimitVE.tooltip = PhotonNetwork.IsMasterClient ? TooltipHelper.TOOLTIP_CHANGE_PLAYER_LIMIT : TooltipHelper.TOOLTIP_CANT_CHANGE_PLAYER_LIMIT;
    }
    public void OnMasterClientSwitched(Player newMasterClient)
    {
        AddPlayerToPanel(newMasterClient);
        SetPlayerHost(newMasterClient);
    }
    public void Dispose()
    {
        PlayerListManager.Instance.InvitableFriends.PlayerHeadCreated -= OnPlayerEnteredRoom;
        _lobbyBuddies.ForEach(p => p.Value.Dispose());
        _lobbyNameField.UnregisterCallback<FocusInEvent>(OnLobbyNameFocused);
        _lobbyNameField.UnregisterCallback<FocusOutEvent>(OnLobbyNameChanged);
    }
}
