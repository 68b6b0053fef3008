using Gameplay.Terminals;
using UI.PersonalLoadout;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The personal loadout terminal's emotes panel on leaving the terminal
/// (ui-code-client-root job 34); the ship loadout terminal's lists and pick (job 35).
/// </summary>
[Collection("Engine")]
public class LoadoutTerminalTests
{
    /// <summary>
    /// The player opens the loadout terminal and its emotes panel, then leaves the terminal: the
    /// terminal screen's close hides the emotes panel and unselects its toggle.
    /// </summary>
    [Fact]
    public void LeavingTheLoadoutTerminalHidesItsOpenEmotesPanel()
    {
        Engine.Reset();
        var go = new GameObject("LoadoutTerminal");
        go.SetActive(false);
        var document = go.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/PersonalLoadout/PersonalLoadoutTerminal.uxml");
        document.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        document.rootVisualElement.style.display = DisplayStyle.None;
        go.AddComponent<UI.Core.Audio.UIAudioProvider>();
        go.AddComponent<RewardExpBar>().OpenLogBookBtn = go.AddComponent<UnityEngine.UI.Button>();
        // The render camera sits on the terminal's object, whose entering and leaving switch it.
        go.AddComponent<Camera>();
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        var terminal = go.AddComponent<PersonalLoadoutTerminal>();
        terminal.UnlockItemPrefab = VisualTreeAsset.Load("src/UI/PersonalLoadout/LoadoutItem.uxml");
        terminal.TerminalScreen = screen;
        terminal.CharacterRendererPrefab = new GameObject("Character");
        terminal.CharacterRendererPrefab.AddComponent<Animator>();
        go.SetActive(true);
        Engine.RunFrames(3);

        screen.OnInteractClicked();
        Engine.RunFrames(60);
        using (ClickEvent click = ClickEvent.GetPooled())
        {
            click.target = terminal.emotesPanelToggle;
            terminal.emotesPanelToggle.SendEvent(click);
        }
        Assert.Equal(DisplayStyle.Flex, terminal.emotesPanel.style.display.value);
        screen.OnInteractClicked();
        Engine.RunFrames(60);

        Assert.False(screen.isActive);
        Assert.Equal(DisplayStyle.None, terminal.emotesPanel.style.display.value);
        Assert.False(terminal.emotesPanelToggle.Selected);
    }

    /// <summary>
    /// The player flips the loadout item panel's show-locked toggle: the panel keeps the new
    /// value, and the saved setting it reloads on rebuilding is that value too.
    /// </summary>
    [Fact]
    public void FlippingShowLockedKeepsTheNewValue()
    {
        Engine.Reset();
        var panel = new ItemSelectionPanel { _cosmeticItems = new UI.Core.GridScrollView(), _showLockedToggle = new Toggle() };
        panel.Show(ScriptableObject.CreateInstance<EmoteContainer>());
        var wanted = !panel.ShowLocked;

        using (var change = ChangeEvent<bool>.GetPooled(!wanted, wanted))
            panel.OnShowLockedChanged(change);

        Assert.Equal(wanted, panel.ShowLocked);
        Assert.Equal(wanted, panel._showLockedToggle.value);
    }

    /// <summary>
    /// Job 35: the player enters the hub's ship loadout terminal through its screen: it shows its
    /// document and lists the loadouts of the player's current ship; a pick in that list chooses
    /// the loadout's ship, which the hub's ship manager announces to the session; a pick of a
    /// loadout whose ship the player doesn't own chooses and announces nothing.
    /// </summary>
    [Fact]
    public void TheShipLoadoutTerminalListsTheLoadoutsAndAPickSelectsThatShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A container an earlier test's scene left loaded would be found before this one.
        foreach (var stale in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<ResourceAssets.ShipLoadoutDataContainer>(ResourceAssets.ResourceAssetContainerBase.LoadedContainers)))
            stale.OnDisable();
        var ships = ScriptableObject.CreateInstance<ResourceAssets.ShipLoadoutDataContainer>();
        var player = new SYSALIN.Game.Player.PlayerClusterManager();
        foreach (string name in new[] { "HAULER", "SCOUT", "FREIGHTER" })
        {
            var data = ScriptableObject.CreateInstance<ShipLoadoutData>();
            data.name = "SHIP-" + name;
            Assert.True(ships.TryRegisterAsset(data));
            var loadout = ships.Get(GUIDUnion.Parse(data.name));
            loadout.LoadoutContextInfo.shipGuid = GUIDUnion.Parse(name);
            player.LoadoutInventory.Loadouts.Add(loadout);
            if (name != "FREIGHTER")
                player.ShipInventory.Ships.Add(new SYSALIN.Game.Player.ShipInventory.OwnedShip { Guid = loadout.ShipGuid });
        }
        var hauler = player.LoadoutInventory.Loadouts[0];
        var scout = player.LoadoutInventory.Loadouts[1];
        var freighter = player.LoadoutInventory.Loadouts[2];
        player.ShipInventory.CurrentShip = hauler.ShipGuid;
        new GameObject("PlayerShipManager").AddComponent<PlayerShipManager>();
        var hub = new GameObject("HubShipManager");
        hub.AddComponent<Photon.Pun.PhotonView>();
        var manager = hub.AddComponent<HubShipManager>();
        var go = new GameObject("ShipLoadoutTerminal");
        go.SetActive(false);
        var document = go.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/ShipLoadoutTerminal/ShipLoadoutTerminal.uxml");
        document.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        document.rootVisualElement.style.display = DisplayStyle.None;
        go.AddComponent<UI.Core.Audio.UIAudioProvider>();
        go.AddComponent<TerminalAccessProvider>().PlayerClusterManager = player;
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        var terminal = go.AddComponent<UI.ShipLoadoutTerminal.ShipLoadoutTerminal>();
        terminal.ListEntryPrefab = VisualTreeAsset.Load("src/UI/ShipLoadoutTerminal/ShipLoadoutListEntry.uxml");
        terminal.localizationProvider = go.GetComponent<UILocalizationProvider>();
        terminal.localizationProvider.localizationData = new UnityEngine.Localization.LocalizedStringTable("Menu");
        go.SetActive(true);
        Engine.RunFrames(3);

        screen.OnInteractClicked();
        Engine.RunFrames(60);

        Assert.True(screen.isActive);
        Assert.Equal(DisplayStyle.Flex, document.rootVisualElement.style.display.value);
        var list = document.rootVisualElement.Q<ScrollView>("loadouts");
        Assert.Same(hauler, Assert.Single(list.Children()).userData);
        // The player clicks the loadout's ship in the ship list, then presses its row in the
        // loadout list (the engine's layout gives the row its place).
        void Pick(ResourceAssets.ShipLoadoutDataDef loadout)
        {
            var shipEntry = document.rootVisualElement.Q("Ship_" + terminal.loadoutList.availableLoadouts.IndexOf(loadout));
            using (var click = ClickEvent.GetPooled())
            {
                click.target = shipEntry;
                shipEntry.SendEvent(click);
            }
            var row = Assert.Single(list.Children());
            Assert.Same(loadout, row.userData);
            row.layout = new Rect(0, 0, 300, 40);
            using (var press = PointerDownEvent.GetPooled(new Vector3(20, 20)))
            {
                press.target = row;
                row.SendEvent(press);
            }
            Engine.RunFrames(2);
        }

        Pick(scout);
        Assert.Same(scout, manager.CurrentShipSelected);
        Assert.Equal(scout.ShipGuid, player.ShipInventory.CurrentShip);

        Pick(freighter);
        Assert.Same(scout, manager.CurrentShipSelected);
        Assert.Equal(scout.ShipGuid, player.ShipInventory.CurrentShip);
        Object.DestroyImmediate(ships);
    }
}
