using Photon.Pun;
using Photon.Realtime;
using System.Linq;
using UI.Settings;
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

    /// <summary>
    /// Job 11, graphics settings: shadows off, applied from the settings, turn the shadows off;
    /// medium turns them on with two cascades.
    /// </summary>
    [Fact]
    public void AppliedShadowQualityTurnsShadowsOffAndSetsTheCascades()
    {
        Engine.Reset();
        Resources.Register(GameSettings.DEFAULTS_PATH, new TextAsset(System.IO.File.ReadAllText(ProjectFile("src/UI/Settings/Resources/GameSettings.json"))));
        SYSALIN.Services.IsInitialized = false;
        SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        SceneManager.RegisterBuildScene(1, "Main");
        SceneManager.LoadScene(0);
        Engine.RunFrames(20);
        var shadows = SettingsManager.CurrentSettings.Graphics.Settings.OfType<SettingShadowQuality>().Single().GetSetting<StringListSetting>();

        shadows.Index = 0;
        SettingsManager.ApplySettings();
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);

        shadows.Index = 2;
        SettingsManager.ApplySettings();
        Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
        Assert.Equal(2, QualitySettings.shadowCascades);
    }

    static string ProjectFile(string path)
    {
        var dir = new System.IO.DirectoryInfo(System.AppContext.BaseDirectory);
        while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, path)))
        {
            dir = dir.Parent;
        }
        return System.IO.Path.Combine(dir.FullName, path);
    }
}
