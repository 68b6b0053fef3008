using System.Collections.Generic;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The escape menu (UI job 8) and the end-of-session tally (UI job 29, core J05).
/// </summary>
public class TallyEscapeMenuTests
{
    // Job 8: away from the ship's terminals, the menu key opens the escape menu on its layout: the screen comes up on
    // the menu stack, enters on screen and shows the player's experience in their rank.
    [Fact]
    public void AwayFromTheTerminalsTheMenuKeyOpensTheEscapeMenuWithThePlayersExperienceBar()
    {
        Engine.Reset();
        MenuScreenController._isInitialized = false;
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        AddState<PlatformGameLobbyState>(machine);
        AddState<GameStateConstruction>(machine);
        var controller = CreateMenus();
        var escape = (EscapeMenu)controller.EscapeMenu;
        var toggleObject = new GameObject("ToggleInGameMenu");
        toggleObject.SetActive(false);
        var toggle = toggleObject.AddComponent<ToggleInGameMenu>();
        toggle._toggleGameMenuAction = new InputAction("ToggleInGameMenu");
        toggleObject.SetActive(true);
        Engine.RunFrames(2);
        machine.ChangeState<PlatformGameLobbyState>();
        try
        {
            toggle._toggleGameMenuAction.Trigger(1f);
            toggle._toggleGameMenuAction.Trigger(0f);
            Engine.RunFrames(1);

            Assert.True(escape.gameObject.activeSelf);
            Assert.Same(escape, controller._openMenuScreens.TopScreen());
            Assert.Equal(UIStates.ONSCREEN, escape._visualState);
            Assert.NotNull(escape.expBar);
            Assert.True(escape._navigator.IsOpen());
            Assert.NotNull(escape._navigator.Q("root"));
            Assert.True(escape._keybindLayoutExpandable);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
        }
    }

    // Job 29 (core J05's tally): after a session that ended in failure with one cleared sector,
    // the tally scene's starter builds the cards (the sector, the mutator bonus) and the screen
    // runs its sequence on its layout: the failure intro, each objective into the scroll view,
    // then the stats panel, with the room's leave countdown running; when it runs out, the tally
    // is finished and the game goes back to the lobby.
    [Fact]
    public void AfterTheSessionTheTallyShowsTheFailureItsObjectivesAndTheStats()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        var endSession = AddState<GSEndSession>(machine);
        AddState<GSEndTallyScreen>(machine);
        AddState<GameStateCaptainLobby>(machine);
        new GameObject("GameManager").AddComponent<GameManager>();
        endSession.SetResults(new SYSALIN.Client.GameResults(null, default, 1, 0, 60000f, EndReason.SHIP_DESTROYED, null, new Photon.Realtime.Player[0]));
        var sessionHost = new GameObject("GameSessionManager");
        sessionHost.AddComponent<Photon.Pun.PhotonView>();
        var sessionManager = sessionHost.AddComponent<GameSessionManager>();
        sessionManager.GameSession = new GameSession(new ResourceAssets.QuestAssetRef(), null, null);
        var sector = new GameSessionSector("Alpha", 0);
        sessionManager.GameSession.AvailableSectors[0] = sector;
        sector.MarkClear();
        var questAsset = ScriptableObject.CreateInstance<Gameplay.Quests.QuestAsset>();
        SessionManager.Instance.Sector.AssignedQuest = new Gameplay.Quests.Quest(questAsset);

        // The tally scene: the screen on its document (also the player UI's root), the team
        // panel's tally menu, the bonus contexts.
        var tally = new GameObject("Tally");
        tally.SetActive(false);
        var document = tally.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/TallyScreenUIController.uxml");
        tally.AddComponent<CG_Root>().document = document;
        var screen = tally.AddComponent<TallyScreenUIController>();
        screen.QuestProgressionItemPrefab = VisualTreeAsset.Load("src/TallyScreenUIController.QuestProgressionItem.uxml");
        screen.tallyAudio = new TallyAudio();
        screen.objectives = new List<TallyScreenCardData>();
        screen.completedObjectiveItems = new List<UI.AstralMap.QuestProgressionItem>();
        screen.results = new Results();
        screen.xpSources = new List<XPSource>();
        var starter = tally.AddComponent<TallyStarter>();
        starter.debugResults = new Results();
        starter.bonusAlloysContextInfo = ScriptableObject.CreateInstance<Client.Player.Interactions.ContextInfo>();
        starter.bonusBiomassContextInfo = ScriptableObject.CreateInstance<Client.Player.Interactions.ContextInfo>();
        var team = new GameObject("TeamPanel");
        team.transform.SetParent(tally.transform);
        team.AddComponent<TallyScreenPlayerUI>();
        var menuObject = new GameObject("TallyMenu");
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<SYSALIN.Client.UI.Tally.TallyMenu>();
        menu.PlayerCharacterAnimators = new[] { new GameObject("Player").AddComponent<Animator>() };
        menu.TallyPartySlots = new[] { new SYSALIN.Client.UI.Tally.TallyPartySlot { avatarGameObject = new GameObject("Avatar") } };
        menu.PlayerCharacterCustmizations = new[] { new GameObject("Looks").AddComponent<SYSALIN.Client.Player.PlayerCharacterCustomization>() };
        menuObject.SetActive(true);
        tally.SetActive(true);
        // The team panel's rows need the players' Photon teams, which nothing gives yet: its
        // Start logs that; from then on a fault fails the test.
        Engine.RunFrames(1);
        Engine.RethrowExceptions = true;
        try
        {
            Engine.RunFrames(2);

            var root = document.rootVisualElement;
            Assert.Equal(2, starter.objectives.Count);
            Assert.Equal("Alpha", starter.objectives[0].title);
            Assert.Equal(SYSALIN.Game.Scenarios.ObjectiveState.Complete, starter.objectives[0].status);
            Assert.Equal("Mutator Bonus", starter.objectives[1].title);
            Assert.Equal("MISSION FAILED", root.Q<Label>("mission-title").text);
            Assert.True(Photon.Pun.PhotonNetwork.CurrentRoom.CustomProperties.ContainsKey("countdown"));

            Engine.RunFrames(600);
            var scrollView = root.Q<UI.Core.GridScrollView>("objective-scroll-view");
            Assert.Equal(2, scrollView.ItemCount);
            Assert.Equal("Alpha", root.Q<Label>("name").text);
            Assert.Single(root.Q<UI.Rewards.RewardBeltVE>().items);
            Assert.Equal(DisplayStyle.Flex, root.Q("TallyStats").style.display.value);
            Assert.Equal(0, screen.tallyNav.SelectedTab);
            Assert.StartsWith("Leaving Mission in", root.Q<Label>("countdown-label").text);
            Assert.False(screen._leaving);

            Engine.RunFrames((int)(screen.LeaveCountdown / Engine.FrameDeltaTime) + 2);
            Assert.True(screen._leaving);
            Assert.True(machine.IsInState<GameStateCaptainLobby>());
        }
        finally
        {
            Engine.RethrowExceptions = false;
        }
    }

    /// <summary>
    /// The menu screens the menu scene holds, each on its own inactive object; the escape menu on
    /// its layout.
    /// </summary>
    internal static MenuScreenController CreateMenus()
    {
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
        var escapeObject = new GameObject(nameof(EscapeMenu));
        escapeObject.SetActive(false);
        escapeObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/EscapeMenu.uxml");
        controller.EscapeMenu = escapeObject.AddComponent<EscapeMenu>();
        controller.TitleMenu = Screen<TitleMenu>();
        controller.MatchMakingMenu = Screen<MatchMakingMenu>();
        controller.Codex = Screen<PopupConfirmationScreen>();
        controller.Settings = Screen<SettingsUIPanel>();
        controller.LeavePopup = Screen<ApplyPopup>();
        controller.ConfirmPopup = Screen<ConfirmPopup>();
        controller.GroupInvitePopup = Screen<GroupInvitePopup>();
        controller.EnterJoinCodePopup = Screen<EnterJoinCodePopup>();
        controller.GetJoinCodePopup = Screen<GetJoinCodePopup>();
        controller.ReportCodePopup = Screen<ReportPopup>();
        controller.KeybindPopup = Screen<KeyBindPopup>();
        controller.MessagePopup = Screen<UI.Popup.MessagePopup>();
        controller.NoRoomsAvailablePopup = Screen<NoRoomsAvailablePopup>();
        return controller;
    }

    private static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }

    private static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }

    // A living player's row on the team panel is not marked dead, though its template holds the
    // dead icon.
    [Fact]
    public void TheTeamPanelMarksALivingPlayerAsAlive()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("Teams").AddComponent<Photon.Pun.UtilityScripts.PhotonTeamsManager>();
        Photon.Pun.UtilityScripts.PhotonTeamExtensions.JoinTeam(Photon.Pun.PhotonNetwork.LocalPlayer, 2);
        var row = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TallyPlayerRow.uxml");
        System.IO.File.WriteAllText(row, "<ui:UXML xmlns:ui=\"UnityEngine.UIElements\"><ui:Label name=\"player-name\" /><ui:VisualElement name=\"speaker\" /><ui:VisualElement name=\"player-dead-icon\" /></ui:UXML>");
        new GameObject("PlayerDesign").AddComponent<PlayerDesignRoot>().TallyScreenPlayerVisualTreeAsset = VisualTreeAsset.Load(row);
        var tally = new GameObject("Tally");
        tally.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/TallyScreenUIController.uxml");
        tally.AddComponent<CG_Root>();
        tally.AddComponent<TallyScreenPlayerUI>();
        Engine.RunFrames(1);

        var rows = CG_Root.UIRoot.Q("player-list");
        Assert.Equal(1, rows.childCount);
        Assert.False(rows[0].ClassListContains("tally-player-dead"));
    }
}
