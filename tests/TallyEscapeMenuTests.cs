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

    /// <summary>
    /// The menu screens the menu scene holds, each on its own inactive object; the escape menu on
    /// its layout.
    /// </summary>
    private static MenuScreenController CreateMenus()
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
}
