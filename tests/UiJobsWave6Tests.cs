using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Issue 46, the rest: the jobs of shared/jobs/ui-code-client-root.md, each from its entry.
/// </summary>
[Collection("Engine")]
public class UiJobsWave6Tests
{
    /// <summary>
    /// Job 3, hosting: on the host panel (of the matchmaking screen the title menu opens) the host makes the game
    /// private, names it and sets four players; the start button connects and creates that room,
    /// then the hub loads.
    /// </summary>
    [Fact]
    public void TheHostPanelsStartCreatesTheRoomWithTheHostsChoices()
    {
        Engine.Reset();
        SceneManager.RegisterScene(GameRoot.NetworkService.HubScene);
        var menuObject = new GameObject("MatchMaking");
        menuObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/MainMenu.uxml");
        menuObject.AddComponent<MatchMakingMenu>();
        try
        {
            var menu = (MatchMakingMenu)MenuScreenManager.GetMenuScreenByNavType(NavType.MatchmakingMain);
            menu._privateGameToggle.value = true;
            menu._roomNameField.value = "Nebula";
            using (ChangeEvent<int> limit = ChangeEvent<int>.GetPooled(6, 4))
            {
                limit.target = menu._playerLimitVE;
                menu._playerLimitVE.SendEvent(limit);
            }
            using (ClickEvent click = ClickEvent.GetPooled())
            {
                click.target = menu._startButton;
                menu._startButton.SendEvent(click);
            }
            Engine.RunFrames(5);

            Room room = PhotonNetwork.CurrentRoom;
            Assert.Equal("Nebula", room?.Name);
            Assert.False(room.IsVisible);
            Assert.Equal(4, room.MaxPlayers);
            Assert.Equal(true, room.CustomProperties[RoomVariable.IsPrivate]);
            Assert.Equal(4, room.CustomProperties[RoomVariable.PlayerLimit]);
            Assert.Equal(GameRoot.NetworkService.HubScene, SceneManager.GetActiveScene().name);
        }
        finally
        {
            GameStateManager.GameState.Paused = false;
            SceneManager.ClearRegisteredScenes();
        }
    }
}
