using System.Collections.Generic;
using Cinemachine;
using Client.Player.Interactions;
using Gameplay.Defects;
using Gameplay.Terminals;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using UI.Fabricator;
using UI.Settings;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// ui-code-client-root jobs left by the earlier helpers: each screen opened from its entry with
/// the project's own layout.
/// </summary>
[Collection("Engine")]
public class UiJobsLeftoverTests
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
    /// Job 33, fabricator: the terminal opens its four tabs from its layout; the next-tab input
    /// switches the screen to the recycler; back on the fabricate tab, an affordable blueprint in
    /// the fabricator's socket makes the action button queue its print on the terminal, an
    /// unaffordable one queues nothing; the recycle tab's auto-recycle toggle forbids and allows
    /// again the auto-recycling the fabricator's tier unlocks.
    /// </summary>
    [Fact]
    public void TheFabricatorTerminalsActionButtonQueuesTheSocketedBlueprint()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("GameManager").AddComponent<GameManager>();
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        LocalPlayer.Instance.playerNetworkActions.Inventory.Amounts["Alloy"] = 50;

        var fabricator = new GameObject("Fabricator");
        fabricator.SetActive(false);
        fabricator.AddComponent<Photon.Pun.PhotonView>();
        fabricator.AddComponent<SYSALIN.Ship.Hull.CarryablesSocket>()._carrier = fabricator.AddComponent<Gameplay.Carryables.Carrier>();
        var module = fabricator.AddComponent<FabricatorModule>();
        module.PowerDrain = fabricator.AddComponent<Gameplay.Power.PowerDrain>();
        module.OverridenUpgradeData = ScriptableObject.CreateInstance<FabricatorUpgradeData>();
        module.OverridenUpgradeData.FabricatorTiers = new List<FabricatorModule.FabricatorTier> { new FabricatorModule.FabricatorTier(), new FabricatorModule.FabricatorTier() };
        fabricator.SetActive(true);
        var blueprint = ScriptableObject.CreateInstance<Fabricateable>();
        blueprint.Cost = 30;
        blueprint.assetGuid = new GUIDUnion(4, 3303);
        var dear = ScriptableObject.CreateInstance<Fabricateable>();
        dear.Cost = 80;
        dear.assetGuid = new GUIDUnion(4, 3304);

        var go = new GameObject("FabricatorTerminal");
        go.SetActive(false);
        var terminal = go.AddComponent<Terminal>();
        terminal.Blueprints = new List<Fabricateable> { blueprint };
        var doc = go.AddComponent<UIDocument>();
        doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Fabricator/FabricatorTerminal.uxml");
        var screen = go.AddComponent<TerminalScreen>();
        screen.virtualCamera = go.AddComponent<CinemachineVirtualCamera>();
        var ui = go.AddComponent<FabricatorTerminal>();
        ui.UIDoc = doc;
        ui.screen = screen;
        ui.Fabricator = module;
        var localization = new GameObject("Localization");
        localization.SetActive(false);
        ui.Localization = localization.AddComponent<UILocalizationProvider>();
        new GameObject("Fonts").AddComponent<LocalizationFonts>();
        var screens = new List<TerminalScreen.EScreen>();
        screen.ScreenTriggered += (_, s) => screens.Add(s);
        go.SetActive(true);
        Engine.RunFrames(3);

        ui.OnPrev(default);
        ui.OnPrev(default);
        Assert.Equal(TerminalScreen.EScreen.Excavatory, screens[screens.Count - 1]);
        ui.OnNext(default);
        ui.OnNext(default);
        Assert.Equal(TerminalScreen.EScreen.Cart, screens[screens.Count - 1]);

        var button = doc.rootVisualElement.Q("FabricateTab").Q<Button>("BTN_Action");
        module.Socket.TryInsertCarryable(FabricatorTabsTests.Carryable(dear));
        Click(button);
        Assert.Empty(terminal.BlueprintQueue);

        module.Socket.TryReleaseCarryable();
        module.Socket.TryInsertCarryable(FabricatorTabsTests.Carryable(blueprint));
        Click(button);
        Assert.Equal(1, terminal.BlueprintQueue[blueprint]);

        ui.OnPrev(default);
        ui.OnPrev(default);
        var autoRecycle = doc.rootVisualElement.Q("RecycleTab").Q<Toggle>("AutoRecycle");
        Assert.True(autoRecycle.value);
        Assert.True(module.CanAutoRecycleOnTier(0));
        Click(autoRecycle);
        Assert.False(module.CanAutoRecycleOnTier(0));
        Click(autoRecycle);
        Assert.True(module.CanAutoRecycleOnTier(0));
    }
    /// <summary>
    /// Job 23, context info: a provider on an object shows the context of the object's other
    /// item, never itself, whichever comes first on the object.
    /// </summary>
    [Fact]
    public void AContextInfoProviderShowsTheOtherItemOnItsObject()
    {
        Engine.Reset();
        var breach = new GameObject("Breach");
        breach.SetActive(false);
        var provider = breach.AddComponent<ContextInfoProvider>();
        var defect = breach.AddComponent<Defect>();
        breach.SetActive(true);
        defect.CurrentContextInfo = ContextInfo.Create("Hull breach", "Seal it");

        Assert.Same(defect, provider._contextItem);
        Assert.Equal("Hull breach", provider.ContextInfo.Header);
    }
}
