using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The job whose files came in with wave 16: the main menu's host panel, solo play and region
/// choice (ui-code-client-root job 3).
/// </summary>
[Collection("Engine")]
public class JobsWave16MenuTests
{
    /// <summary>
    /// Ui-code-client-root job 3, main menu: on the title menu (started with the matchmaking menu),
    /// the solo play button starts a single-player run: the game loop enters the game state, in
    /// Photon's offline mode, outside the tutorial.
    /// </summary>
    [Fact]
    public void SoloPlayOnTheTitleMenuStartsASinglePlayerRun()
    {
        Engine.Reset();
        var game = new GameObject("Game").AddComponent<Client.Game>();
        VisualElement root = new GameObject("MainMenuUI").AddComponent<UIDocument>().rootVisualElement;
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu._mainmenuRoot = root;
        menu._quitButton = Add<Button>(root);
        menu._settingsButton = Add<Button>(root);
        menu._hostGameButton = Add<Button>(root);
        menu._joinGameButton = Add<Button>(root);
        menu._soloPlayButton = Add<Button>(root);
        menu._tutorialButton = Add<Button>(root);
        menu._resumeButton = Add<Button>(root);
        menu._invitePlayersButton = Add<Button>(root);
        menu._mainMenuButton = Add<Button>(root);
        menu._logbookButton = Add<Button>(root);
        menu._forceRespawnButton = Add<Button>(root);
        menu._privateGameToggle = Add<Toggle>(root);
        try
        {
            menu.StartAsTitleMenu(new GameObject("MatchMaking").AddComponent<MatchMakingMenu>());
            Engine.RunFrames(1);
            Assert.Null(GameLoopState.Instance);

            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = menu._soloPlayButton;
                menu._soloPlayButton.SendEvent(evt);
            }

            Assert.Same(game, GameLoopState.Instance.CurrentState);
            Assert.True(game.IsSingleplayer);
            Assert.False(game.InTutorial);
            Assert.True(PhotonNetwork.OfflineMode);
        }
        finally
        {
            GameLoopState.End();
        }
    }

    /// <summary>
    /// Ui-code-client-root job 3, main menu: with the client connected (an offline room), the host
    /// panel's start-game starts the stage load: the hub match start is raised and the hub map loads.
    /// </summary>
    [Fact]
    public void StartGameOnTheHostPanelLoadsTheHubMap()
    {
        Engine.Reset();
        SceneManager.RegisterScene(GameRoot.NetworkService.HubScene);
        Rooms.JoinOfflineRoom();
        MatchStart started = null;
        Action<MatchStart> onMatchStart = matchStart => started = matchStart;
        GlobalMatchStartEvent.OnMatchStart += onMatchStart;
        try
        {
            new GameObject("MatchMaking").AddComponent<MatchMakingMenu>().OnStartGameButtonPressed();
            Engine.RunFrames(3);

            Assert.Equal(MatchStart.MatchStartReason.StartHubLevel, started?.matchStartReason);
            Assert.Equal(GameRoot.NetworkService.HubScene, SceneManager.GetActiveScene().name);
        }
        finally
        {
            GlobalMatchStartEvent.OnMatchStart -= onMatchStart;
            GameStateManager.GameState.Paused = false;
            SceneManager.ClearRegisteredScenes();
        }
    }

    static T Add<T>(VisualElement root) where T : VisualElement, new()
    {
        var element = new T();
        root.Add(element);
        return element;
    }
}
