using System.Collections.Generic;
using Cinemachine;
using Gameplay.Terminals;
using ResourceAssets;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// UI job 33, the fabricator terminal opened at its screen, its recycle and upgrade tabs entered
/// from their action buttons with an item put into the fabricator's socket.
/// </summary>
[Collection("Engine")]
public class FabricatorTabsTests
{
    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    /// <summary>
    /// A carryable of the blueprint's id, as the scene would hold one.
    /// </summary>
    public static SYSALIN.Objects.CarryableObject Carryable(Fabricateable asset)
    {
        var go = new GameObject(asset.Cost.ToString());
        go.SetActive(false);
        go.AddComponent<Photon.Pun.PhotonView>();
        var carryable = go.AddComponent<SYSALIN.Objects.CarryableObject>();
        carryable.ContainerGuid = asset.AssetGUID;
        go.SetActive(true);
        return carryable;
    }

    /// <summary>
    /// On the recycle tab an item its blueprint keeps from recycling stays in the socket and pays
    /// nothing; a recyclable one leaves the socket and pays its recycle value in alloy. On the
    /// upgrade tab the action, refused while the alloy falls short of the upgrade's cost, pays the
    /// cost through the fabricator's console and raises the fabricator a tier once recycling has
    /// paid enough (the ship's fuel, which Upgrade checks, held as the ship's serialized scene
    /// data); a click while it upgrades is refused and leaves the player's alloy where it was.
    /// Between the two a right click closes the panel, and the panel opened again at its screen
    /// answers the mouse.
    /// </summary>
    [Fact]
    public void TheRecycleTabTurnsTheSocketedItemIntoAlloyAndTheUpgradeTabRaisesTheTier()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("InputManager").AddComponent<InputManager>();
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        var alloy = LocalPlayer.Instance.playerNetworkActions.Inventory.Amounts;
        alloy["Alloy"] = 30;

        // The ship as the scene holds it, loaded through its serialized fields.
        var shipData = new GameObject("Ship");
        shipData.SetActive(false);
        shipData.AddComponent<Photon.Pun.PhotonView>();
        shipData.AddComponent<ShipHull>().ship = shipData.AddComponent<PlayerControlledShip>();
        shipData.GetComponent<PlayerControlledShip>().CommonModule.NodeResource.Amount.value = 40;
        var ship = Object.Instantiate(shipData);
        ship.SetActive(true);
        var fabricator = new GameObject("Fabricator");
        fabricator.SetActive(false);
        fabricator.transform.SetParent(ship.transform);
        fabricator.AddComponent<Photon.Pun.PhotonView>();
        var socket = fabricator.AddComponent<CarryablesSocket>();
        socket._carrier = fabricator.AddComponent<Gameplay.Carryables.Carrier>();
        socket._carryableStoreTransform = new GameObject("Store").transform;
        var module = fabricator.AddComponent<FabricatorModule>();
        module.PowerDrain = fabricator.AddComponent<Gameplay.Power.PowerDrain>();
        module.elementsModule = fabricator.AddComponent<ElementsModule>();
        module.OverridenUpgradeData = ScriptableObject.CreateInstance<FabricatorUpgradeData>();
        module.OverridenUpgradeData.FabricatorTiers = new List<FabricatorModule.FabricatorTier>
        {
            new FabricatorModule.FabricatorTier { AlloyCost = 40 },
            new FabricatorModule.FabricatorTier { AlloyCost = 10 },
            new FabricatorModule.FabricatorTier()
        };
        fabricator.SetActive(true);
        var junk = ScriptableObject.CreateInstance<Fabricateable>();
        junk.assetGuid = new GUIDUnion(4, 3301);
        junk.AllowedInRecycling = false;
        var scrap = ScriptableObject.CreateInstance<Fabricateable>();
        scrap.assetGuid = new GUIDUnion(4, 3302);
        ItemRevealer.SetItemCraftRules(scrap.AssetGUID, new CraftingRules { CanBeRecycled = true, Recycle = new ResourceCurrency(SYSALIN.Ship.Object.ResourceType.Alloys, 20) });

        var go = new GameObject("FabricatorTerminal");
        go.SetActive(false);
        go.AddComponent<Terminal>();
        var doc = go.AddComponent<UIDocument>();
        doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Fabricator/FabricatorTerminal.uxml");
        doc.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        doc.rootVisualElement.style.display = DisplayStyle.None;
        go.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<CinemachineVirtualCamera>();
        screen.interactClicker = go.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        screen.offlineOverlay = new GameObject("Offline");
        // The prefab wires the clicker's press to the screen.
        screen.interactClicker.buttonPressed.AddListener(screen.OnInteractClicked);
        var ui = go.AddComponent<FabricatorTerminal>();
        ui.UIDoc = doc;
        ui.screen = screen;
        ui.Fabricator = module;
        var localization = new GameObject("Localization");
        localization.SetActive(false);
        ui.Localization = localization.AddComponent<UILocalizationProvider>();
        new GameObject("Fonts").AddComponent<LocalizationFonts>();
        go.SetActive(true);
        Engine.RunFrames(3);
        screen.interactClicker.StartClick();
        Engine.RunFrame();

        var upgrade = doc.rootVisualElement.Q("UpgradeTab").Q<Button>("BTN_Action");
        Click(upgrade);
        Assert.Equal(0, module.CurrentTier);

        ui.OnPrev(default);
        ui.OnPrev(default);
        var recycle = doc.rootVisualElement.Q("RecycleTab").Q<Button>("BTN_Action");
        var junkItem = Carryable(junk);
        module.Socket.TryInsertCarryable(junkItem);
        Click(recycle);
        Assert.Equal(30, alloy["Alloy"]);
        Assert.Same(junkItem, module.Socket.Payload);

        module.Socket.TryReleaseCarryable();
        var scrapItem = Carryable(scrap);
        module.Socket.TryInsertCarryable(scrapItem);
        Click(recycle);
        Engine.RunFrames(1);
        Assert.Equal(50, alloy["Alloy"]);
        Assert.Null(module.Socket.Payload);
        Assert.True(scrapItem == null);

        MatchmakingTerminalTests.Click(1);
        Assert.False(screen.IsOpenScreen);
        screen.interactClicker.StartClick();
        Assert.True(screen.IsOpenScreen);
        var screens = new List<TerminalScreen.EScreen>();
        screen.ScreenTriggered += (_, s) => screens.Add(s);
        MatchmakingTerminalTests.Click(0);
        Assert.Contains(TerminalScreen.EScreen.Excavatory, screens);

        ui.OnPrev(default);
        Click(upgrade);
        Assert.Equal(1, module.CurrentTier);
        Assert.Equal(10, alloy["Alloy"]);
        Assert.Equal(0, module.elementsModule.GetAmount(ElementType.Metals));

        Click(upgrade);
        Assert.Equal(1, module.CurrentTier);
        Assert.Equal(10, alloy["Alloy"]);
        Assert.Equal(0, module.elementsModule.GetAmount(ElementType.Metals));
    }
}
