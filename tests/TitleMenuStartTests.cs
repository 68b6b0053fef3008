using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The main menu's host panel, solo play and region
/// choice (ui-code-client-root job 3).
/// </summary>
[Collection("Engine")]
public class TitleMenuStartTests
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
        var menuObject = new GameObject("MainMenu");
        menuObject.SetActive(false);
        menuObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/MainMenu.uxml");
        var menu = menuObject.AddComponent<MainMenu>();
        menuObject.SetActive(true);
        try
        {
            // The matchmaking screen, not shown.
            var matchMaking = new GameObject("MatchMaking");
            matchMaking.SetActive(false);
            menu.StartAsTitleMenu(matchMaking.AddComponent<MatchMakingMenu>());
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
    /// Ui-code-client-root job 3, main menu: on the title menu the tutorial button starts the
    /// tutorial, a single-player run.
    /// </summary>
    [Fact]
    public void TheTutorialButtonOnTheTitleMenuStartsTheTutorial()
    {
        Engine.Reset();
        var game = new GameObject("Game").AddComponent<Client.Game>();
        var menuObject = new GameObject("MainMenu");
        menuObject.SetActive(false);
        menuObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/MainMenu.uxml");
        var menu = menuObject.AddComponent<MainMenu>();
        menuObject.SetActive(true);
        try
        {
            var matchMaking = new GameObject("MatchMaking");
            matchMaking.SetActive(false);
            menu.StartAsTitleMenu(matchMaking.AddComponent<MatchMakingMenu>());
            Engine.RunFrames(1);

            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = menu._tutorialButton;
                menu._tutorialButton.SendEvent(evt);
            }

            Assert.Same(game, GameLoopState.Instance.CurrentState);
            Assert.True(game.IsSingleplayer);
            Assert.True(game.InTutorial);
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
            // The matchmaking screen, not shown.
            var matchMaking = new GameObject("MatchMaking");
            matchMaking.SetActive(false);
            matchMaking.AddComponent<MatchMakingMenu>().OnStartGameButtonPressed();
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
}
