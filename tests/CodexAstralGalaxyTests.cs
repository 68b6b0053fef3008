/*
 * Builds the codex, galaxy map and codex-unlock fixtures from scratch, then drives them as a
 * player would. Lore assets come from the Lore helper and are placed in a CodexContainer. Each UI
 * test loads its layout file into a UIDocument and runs a few engine frames so the UI can build
 * itself. Clicks are sent as pooled ClickEvents aimed at specific elements. The galaxy map test
 * checks its result through shared singletons: the hub's selected quest and start type, and the
 * main quest manager's active quest.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Hub;
using Gameplay.Quests;
using Lore.Codex;
using Photon.Pun;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Ship.Modules.Mediators;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using ResourceAssets;
using UI.Codex;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The codex (UI job 32), the galaxy map's hub flow (UI job 38) and the astral map (UI job 37) on
/// their own layouts.
/// </summary>
[Collection("Engine")]
public class CodexAstralGalaxyTests
{
    /// <summary>
    /// The `as` cast means T must derive from ContextInfo; any other ScriptableObject gives null
    /// there and the header call throws.
    /// </summary>
    private static T Lore<T>(string header) where T : ScriptableObject
    {
        T info = ScriptableObject.CreateInstance<T>();
        (info as Client.Player.Interactions.ContextInfo).headerTextDefaultable.SetRaw(header);
        return info;
    }

    // Job 32: the codex builds its tabs from the lore once the codex container holds it; picking
    // a sub-category lists its entries and shows the first.
    [Fact]
    public void TheCodexListsASubCategorysEntriesAndShowsTheFirst()
    {
        Engine.Reset();
        var first = Lore<CodexEntry>("Void storms");
        first.bodyTextDefaultable.SetRaw("They come without warning.");
        var storms = Lore<CodexCategory>("Weather");
        // Weather holds two entries with "Void storms" first; the list count of 2 and the shown
        // header and body asserted below come from this order.
        storms.codexItems.AddRange(new Client.Player.Interactions.ContextInfo[] { first, Lore<CodexEntry>("Ion rain") });
        var places = Lore<CodexCategory>("Places");
        // The tab assertion below expects People before Places, the same order as RootCategories.
        places.order = 1;
        // Places is the only category with a sub-category, Weather.
        places.codexItems.Add(storms);
        var container = ScriptableObject.CreateInstance<CodexContainer>();
        container.RootCategories = new List<CodexCategory> { Lore<CodexCategory>("People"), places };
        // The singleton is set before CodexUI is added, so the frames below can build the tabs
        // from this container.
        CodexContainer.Instance = container;

        var logbook = new GameObject("Codex");
        logbook.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/Codex/CodexUI.uxml");
        var codex = logbook.AddComponent<CodexUI>();
        codex.TabButton = VisualTreeAsset.Load("src/UI/Codex/CodexTabButton.uxml");
        codex.listAsset = VisualTreeAsset.Load("src/UI/Codex/CodexListEntry.uxml");
        Engine.RunFrames(5);

        Assert.Equal(new object[] { container.RootCategories[0], places }, codex.codexTabs.mainCategory.tabs.Select(t => t.userData));
        // Takes the first element with the "tab" class inside the sub-tabs container.
        VisualElement subTab = codex.root.Q("sub-tabs-container").Q(null, "tab");
        // The pooled event needs its target set before dispatch, and the using block returns it to
        // the pool.
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = subTab;
            subTab.SendEvent(evt);
        }
        Engine.RunFrames(3);

        Assert.Equal(2, codex.root.Q<ListView>().itemsSource.Count);
        Assert.Equal("Void storms", codex.root.Q<Label>("header").text);
        Assert.Equal("They come without warning.", codex.root.Q<Label>("body").text);
    }

    // Job 38: the galaxy map opens with its terminal; picking the endless entry hands its quest
    // to the hub's quest manager as an endless start, and the activate button marks it active.
    [Fact]
    public void TheGalaxyMapHandsThePickedEndlessQuestToTheHub()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hubObject = new GameObject("HubQuestManager");
        hubObject.AddComponent<PhotonView>();
        var hub = hubObject.AddComponent<HubQuestManager>();
        var quest = ScriptableObject.CreateInstance<QuestAsset>();
        quest.name = "QUEST-ENDLESS-MAP";
        QuestAssetContainer.Instance.TryRegisterAsset(quest);
        // The ref's GUID is parsed from the same name as the registered quest; the hub assertion
        // below compares against that GUID.
        var endless = new QuestAssetRef(GUIDUnion.Parse("QUEST-ENDLESS-MAP"));
        // The same ref serves as the hub's current selection, the default quest reference and an
        // available quest.
        hub._selectedQuest = endless;
        AddressableReferenceManager.QuestReferences.Default = endless;
        MainSingleton.Instance.QuestManager.AvailableQuests.Add(endless);

        new GameObject("Hull").AddComponent<HullManager>();
        var terminal = new GameObject("GalaxyTerminal");
        // The object stays inactive while its fields are wired, so Awake only runs at
        // SetActive(true), with the power drain, defect system, switch and clicker already set.
        terminal.SetActive(false);
        terminal.AddComponent<PhotonView>();
        var module = terminal.AddComponent<TerminalModule>();
        module.PowerDrain = terminal.AddComponent<Gameplay.Power.PowerDrain>();
        module.DefectSystem = terminal.AddComponent<Gameplay.Defects.DefectSystem>();
        var mediator = terminal.AddComponent<TerminalModuleMediator>();
        mediator.powerSwitch = new GameObject("PowerSwitch").AddComponent<SwitchClicker>();
        mediator.clicker = new GameObject("Screen").AddComponent<ClickerInteractable>();
        terminal.AddComponent<TerminalInteractableDefinition>();
        var screen = new GameObject("GalaxyMap");
        screen.transform.SetParent(terminal.transform);
        screen.AddComponent<MasterTerminalModule>();
        var map = screen.AddComponent<GalaxyMapUIController>();
        map.Doc = screen.AddComponent<UIDocument>();
        map.Doc.visualTreeAsset = VisualTreeAsset.Load("src/GalaxyMapUI.uxml");
        map.GamemodeEntryPrefab = VisualTreeAsset.Load("src/GalaxyMapGamemodeEntry.uxml");
        terminal.SetActive(true);
        Engine.RunFrames(2);
        // The map stays hidden until the terminal is used.
        Assert.Equal(DisplayStyle.None, map.Doc.rootVisualElement.style.display.value);

        // The power switch is flipped first to turn the module on; only then does the screen click
        // open the map.
        mediator.powerSwitch.StartClick();
        mediator.powerSwitch.EndClick();
        mediator.clicker.StartClick();
        Engine.RunFrames(1);
        Assert.Equal(DisplayStyle.Flex, map.Doc.rootVisualElement.style.display.value);

        var entry = map._gamemodeEntries[GalaxyMapUIController.GamemodeType.Default].Entry;
        // Order matters here: the entry is picked first, then the activate button acts on that
        // pick.
        foreach (VisualElement target in new VisualElement[] { entry, map._activateButton })
        {
            using (ClickEvent evt = ClickEvent.GetPooled())
            {
                evt.target = target;
                target.SendEvent(evt);
            }
        }
        Engine.RunFrames(1);

        Assert.Equal(GUIDUnion.Parse("QUEST-ENDLESS-MAP"), hub.SelectedQuest.GUID);
        Assert.Equal(HubQuestManager.SessionStartType.Endless, hub.QuestStartType);
        Assert.Same(quest, MainSingleton.Instance.QuestManager.ActiveQuestAsset);
        Assert.Contains("active", entry.state.value);
    }

    // The codex counts as unlocked only the unlockable entries the player's profile holds.
    [Fact]
    public void TheCodexCountsOnlyTheEntriesTheProfileUnlocked()
    {
        Engine.Reset();
        // Three entries, of which only CODEX-START is unlocked from the start.
        var container = ScriptableObject.CreateInstance<CodexContainer>();
        foreach (string name in new[] { "CODEX-STORMS", "CODEX-RAIN", "CODEX-START" })
        {
            container.Assets.Add(new global::CodexItem { assetGuid = GUIDUnion.Parse(name), resource = Lore<CodexEntry>(name), InitialUnlock = name == "CODEX-START" });
        }
        // The current profile is kept so it can be put back once the counts are checked.
        var profile = SYSALIN.Profile.PlayerProfile.instance;
        SYSALIN.Profile.PlayerProfile.instance = new SYSALIN.Profile.LocalPlayerProfile();
        // Worked numbers: 3 entries minus 1 initial unlock gives 2 unlockable. The profile holds
        // STORMS and START, but START is not unlockable, so only 1 counts as unlocked.
        SYSALIN.Profile.PlayerProfile.Unlocks.AddItem(container, GUIDUnion.Parse("CODEX-STORMS"));
        SYSALIN.Profile.PlayerProfile.Unlocks.AddItem(container, GUIDUnion.Parse("CODEX-START"));

        Assert.Equal(2, container.GetTotalAmountUnlockableEntries());
        Assert.Equal(1, container.GetLocalAmountUnlockedEntries());
        SYSALIN.Profile.PlayerProfile.instance = profile;
    }
}
