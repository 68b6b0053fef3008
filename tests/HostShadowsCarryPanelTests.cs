/*
 * Drives three client flows through the test engine: starting a hosted game from the matchmaking
 * host panel, applying shadow quality from the loaded game settings, and showing a carried item's
 * context on the HUD carry panel. Each test resets the engine and builds only the objects and UXML
 * its flow needs. It then sends UI events or calls game methods and advances frames before
 * checking the result. ProjectFile finds source files by walking up from the test binary's folder.
 */
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Game;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;
using PlayerParameters = SYSALIN.Game.Player.PlayerParameters;
using Config = SYSALIN.Game.Player.Config;
using Client.Player.Interactions;
using System.Linq;
using UI.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The jobs of shared/jobs/ui-code-client-root.md, each from its entry.
/// </summary>
[Collection("Engine")]
public class HostShadowsCarryPanelTests
{
    /// <summary>
    /// Job 3, hosting: on the host panel (of the matchmaking screen the title menu opens) the host
    /// makes the game private, names it and sets four players; the start button connects and
    /// creates that room, then the hub loads.
    /// </summary>
    [Fact]
    public void TheHostPanelsStartCreatesTheRoomWithTheHostsChoices()
    {
        Engine.Reset();
        // Registers the hub scene so it can be loaded once the room is made and then checked as
        // the active scene.
        SceneManager.RegisterScene(GameRoot.NetworkService.HubScene);
        new GameObject("Game").AddComponent<Client.Game>();
        var menuObject = new GameObject("MatchMaking");
        menuObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/MainMenu.uxml");
        // An empty entry template is given to the menu; the screen is then found through the
        // screen manager by its navigation type.
        menuObject.AddComponent<MatchMakingMenu>().EntryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        try
        {
            var menu = (MatchMakingMenu)MenuScreenManager.GetMenuScreenByNavType(NavType.MatchmakingMain);
            menu.ToggleHostPanel();
            menu._hostPanel.Q<Toggle>("private-game-toggle").value = true;
            menu._hostPanel.Q<TextField>("lobby-name-field").value = "Nebula";
            // A pooled change event from 6 to 4, sent to the player-limit element, stands for the
            // host picking four players.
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
            // Five frames cover connecting, creating the room and loading the hub.
            Engine.RunFrames(5);

            Room room = PhotonNetwork.CurrentRoom;
            // The null-conditional keeps a missing room a plain assertion failure on the name.
            Assert.Equal("Nebula", room?.Name);
            Assert.False(room.IsVisible);
            Assert.Equal(4, room.MaxPlayers);
            Assert.Equal(true, room.CustomProperties[RoomVariable.IsPrivate]);
            Assert.Equal(4, room.CustomProperties[RoomVariable.PlayerLimit]);
            Assert.Equal(GameRoot.NetworkService.HubScene, SceneManager.GetActiveScene().name);
        }
        finally
        {
            // Sets the paused flag to false and drops the registered scenes even on failure, so
            // later tests do not inherit them.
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
        // The post-effects object is marked to survive the boot-to-main scene loads below.
        Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        // The settings defaults are the project's own JSON file, found by ProjectFile and
        // registered at the defaults path.
        Resources.Register(GameSettings.DEFAULTS_PATH, new TextAsset(System.IO.File.ReadAllText(ProjectFile("src/UI/Settings/Resources/GameSettings.json"))));
        // With the initialized flag cleared and a boot scene that creates Services, loading scene
        // 0 runs a new service start-up; Main is build scene 1.
        SYSALIN.Services.IsInitialized = false;
        SceneManager.RegisterBuildScene(0, "Boot", () => new GameObject("Services").AddComponent<SYSALIN.Services>());
        SceneManager.RegisterBuildScene(1, "Main");
        SceneManager.LoadScene(0);
        // Twenty frames give the boot time to run and the settings time to load before they are
        // read.
        Engine.RunFrames(20);
        // The shadow option is the single shadow-quality entry among the graphics settings, read
        // as a string-list setting whose index picks the choice.
        var shadows = SettingsManager.CurrentSettings.Graphics.Settings.OfType<SettingShadowQuality>().Single().GetSetting<StringListSetting>();

        // Index 0 must disable shadows; index 2 must turn on all shadows with two cascades, each
        // taking effect on ApplySettings.
        shadows.Index = 0;
        SettingsManager.ApplySettings();
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);

        shadows.Index = 2;
        SettingsManager.ApplySettings();
        Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
        Assert.Equal(2, QualitySettings.shadowCascades);
    }

    /// <summary>
    /// Context source for the crate, with the header the carry panel must show and a UI sound
    /// event.
    /// </summary>
    class CarriedItem : MonoBehaviour, IContextInfoItem
    {
        public SYSALIN.Client.Player.Interactions.ContextInfoViewModel ContextInfo { get; } = new SYSALIN.Client.Player.Interactions.ContextInfoViewModel
        {
            Header = "Power cell",
            sound = new FMODUnity.EventReference { Path = "event:/UI/ContextInfo" }
        };
    }

    /// <summary>
    /// Job 23, context info: a carryable the local player picks up shows its context on the HUD's
    /// carry panel; letting it go hides the panel.
    /// </summary>
    [Fact]
    public void APickedUpItemShowsOnTheCarryPanelUntilItIsLetGo()
    {
        Engine.Reset();
        // An offline room lets PhotonNetwork.Instantiate create the player locally.
        Rooms.JoinOfflineRoom();
        var hudObject = new GameObject("ContextInfoDisplay");
        // The display is activated only after its document and UXML are in place.
        hudObject.SetActive(false);
        hudObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/ContextInfoDisplay.uxml");
        var display = hudObject.AddComponent<ContextInfoDisplay>();
        hudObject.SetActive(true);
        // The prefab is named with the configured character prefab path and cached in the default
        // pool under that name, so Instantiate finds it there.
        var prefab = new GameObject(Config.PLAYER_CHARACTER_PREFAB_PATH);
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var locomotion = prefab.AddComponent<CustomCharacterLocomotion>();
        prefab.AddComponent<PlayerParameters>();
        prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
        prefab.AddComponent<CachedFacesAdaptation>();
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
        var player = PhotonNetwork.Instantiate(prefab.name, Vector3.zero, Quaternion.identity).GetComponent<LocalPlayer>();
        var crateObject = new GameObject("Crate");
        // The crate is built inactive so its context provider is linked to the CarriedItem before
        // the crate starts.
        crateObject.SetActive(false);
        crateObject.AddComponent<PhotonView>();
        var crate = crateObject.AddComponent<SYSALIN.Objects.CarryableObject>();
        crateObject.AddComponent<ContextInfoProvider>().contextInfoSource = crateObject.AddComponent<CarriedItem>();
        crateObject.SetActive(true);
        Engine.RunFrames(2);

        // Picking up the crate must put its header on the carry panel and show the container at
        // once, with no frame run; releasing it must hide the container.
        player.TryInsertCarryable(crate);
        Assert.Equal("Power cell", display.carryContextVE.header.text);
        Assert.True(display.carryableContainer.IsVisible());

        player.TryReleaseCarryable();
        Assert.False(display.carryableContainer.IsVisible());
    }

    /// <summary>
    /// Walks up from the test binary's folder until the relative path exists; if no folder has it,
    /// dir becomes null past the root and the loop throws.
    /// </summary>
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
