/*
 * Three tests in the Engine collection. The first sends an XP event and checks the recorded
 * telemetry body and the assertion log. The second shows that a platform friend's invite opens the
 * invite popup with the friend's name. The third shows that the in-game menu key toggles the
 * escape menu and moves the state machine between construction and the captain's lobby. The tests
 * share static flags on MenuScreenController and Main, and log callbacks; each finally block
 * restores these so later tests in the collection start clean.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlatformAbstractionLayer;
using PlayFab;
using PlayFab.ClientModels;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Analytics that skip what they can't send (UI job 31), the invite popup's sender (UI
/// job 7) and the in-game menu's states (UI job 8).
/// </summary>
[Collection("Engine")]
public class MenuKeyInviteAnalyticsTests
{
    /// <summary>
    /// Job 31: an XP event is sent with its header and its two long entries, with no logged
    /// assertion, and the program goes on.
    /// </summary>
    [Fact]
    public void AnXpEventIsSentWithItsLongEntriesAndTheProgramGoesOn()
    {
        Engine.Reset();
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "xp-event", CreateAccount = true }, _ => { }, _ => { });
        new GameObject("Main").AddComponent<Main>();
        new GameObject("MenuSystem").AddComponent<MenuSystem>();
        Engine.RunFrames(2);
        var asserts = new List<string>();
        // Keeps only Assert-type log messages; the check below counts those that mention
        // System.Int64.
        Application.LogCallback collect = (condition, stackTrace, type) =>
        {
            if (type == LogType.Assert)
            {
                asserts.Add(condition);
            }
        };
        Application.logMessageReceived += collect;
        // Collection is switched on only for this send; the finally block turns it off again.
        AnalyticsManager.Instance.AllowDataCollection = true;
        try
        {
            AnalyticsManager.Instance.SendXPEvent(250, 1750);
            Engine.RunFrames(2);

            // Last takes the most recently recorded XPAdded event, so any earlier one in the list
            // is ignored.
            var sent = PlayFabLocalAccount.TelemetryEvents.Last(e => e.EventName == "XPAdded");
            // The expected values are longs, so a body that holds boxed ints would fail here: a
            // boxed int never equals a boxed long.
            Assert.Equal(250L, sent.Body["xpGained"]);
            Assert.Equal(1750L, sent.Body["totalXpRemaining"]);
            Assert.True(sent.Body.ContainsKey("teamId"));
            Assert.Equal(0, asserts.Count(a => a.Contains("System.Int64")));
        }
        finally
        {
            // Detached here so later tests don't add messages to this list.
            Application.logMessageReceived -= collect;
            AnalyticsManager.Instance.AllowDataCollection = false;
        }
    }

    /// <summary>
    /// Job 7: a platform friend's invite opens the invite popup headed by the friend's name.
    /// </summary>
    [Fact]
    public void AnInviteShowsTheSendersNameOnItsPopup()
    {
        Engine.Reset();
        Main.firstMenuLoaded = false;
        // Cleared so the menus built below initialise afresh; the finally block clears the flag
        // and Main.firstMenuLoaded again.
        MenuScreenController._isInitialized = false;
        var friend = new User { Name = "Alice", UserID = new UserID("friend-alice") };
        PlatformFriends.Friends.Add(friend);
        new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        new GameObject("PhotonService").AddComponent<PhotonService>().timeBetweenReconnects = 60f;
        new GameObject("PlatformService").AddComponent<PlatformService>();
        var controller = TallyEscapeMenuTests.CreateMenus();
        var invite = (GroupInvitePopup)controller.GroupInvitePopup;
        // The popup gets its document, layout and localization before any frame runs, because the
        // check below reads its Header.
        invite.doc = invite.gameObject.AddComponent<UIDocument>();
        invite.doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Popup/GroupInvitePopup.uxml");
        invite.localization = invite.gameObject.AddComponent<UILocalizationProvider>();
        PlatformSession.Init(new InitInfo(true, "Guest", UlwaysOnline: true));
        try
        {
            // These frames let the services and the session start before the invite arrives.
            Engine.RunFrames(100);
            PlatformSession.ReceiveInvite(friend.UserID, "lobby-3");
            Engine.RunFrames(1);

            Assert.True(invite.gameObject.activeSelf);
            Assert.Equal("Alice", invite.Header.text);
        }
        finally
        {
            PlatformFriends.Friends.Remove(friend);
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
        }
    }

    /// <summary>
    /// Job 8: in the game that the start enters, the in-game menu key opens the escape menu and
    /// moves to the construction terminal; pressed again, it closes the menu and moves to the
    /// captain's lobby.
    /// </summary>
    [Fact]
    public void FromTheStartTheMenuKeyOpensTheEscapeMenuAndAgainClosesIt()
    {
        // CreateStartScene is a private static helper, so it is reached by reflection (NonPublic |
        // Static) and invoked with no target and no arguments.
        var create = typeof(CoreStartJobsTests).GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static);
        var machine = (GameStateMachine)create.Invoke(null, null);
        MenuScreenController._isInitialized = false;
        var controller = TallyEscapeMenuTests.CreateMenus();
        var escapeObject = controller.EscapeMenu.gameObject;
        var toggleObject = new GameObject("ToggleInGameMenu");
        // The object stays inactive until the input action is assigned, so the component's Awake
        // and OnEnable already see the action.
        toggleObject.SetActive(false);
        var toggle = toggleObject.AddComponent<ToggleInGameMenu>();
        toggle._toggleGameMenuAction = new InputAction("ToggleInGameMenu");
        toggleObject.SetActive(true);
        void Press()
        {
            // A value of 1 then 0 presses and releases the action within one frame; then one frame
            // runs so the toggle takes effect.
            toggle._toggleGameMenuAction.Trigger(1f);
            toggle._toggleGameMenuAction.Trigger(0f);
            Engine.RunFrames(1);
        }
        try
        {
            // Leaves enough frames for the start scene to reach GSIngame before the key is
            // pressed.
            Engine.RunFrames(120);
            Assert.IsType<GSIngame>(machine.CurrentState);

            Press();
            Assert.True(machine.IsInState<GameStateConstruction>());
            Assert.True(escapeObject.activeSelf);
            Assert.Same(controller.EscapeMenu, controller._openMenuScreens.TopScreen());

            // The same press now reverses the first: the menu closes and leaves the screen stack.
            Press();
            Assert.True(machine.IsInState<GameStateCaptainLobby>());
            Assert.False(escapeObject.activeSelf);
            Assert.DoesNotContain(controller.EscapeMenu, controller._openMenuScreens._screenStack);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
            Main.firstMenuLoaded = false;
        }
    }
}
