/*
 * Runs three UI flows through the project's real UXML layouts, loaded with VisualTreeAsset.Load. A
 * RewardPanel on a TerminalScreen opens picked lootboxes and claims them. The settings screen's
 * key-bind tab rebinds an action and saves it, and its visual tab edits a graphics choice that
 * Close asks about and Apply saves. Input reaches the UI only as pooled ClickEvent and
 * KeyDownEvent instances, which Click and Press send to a target element. Frames are advanced with
 * Engine.RunFrames between steps. OpenSettings builds the settings panel the same way for both
 * settings tests, and the tests unregister the resources and delete the files they create.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gameplay.Terminals;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Rewards;
using UI.Popup;
using UI.Rewards;
using UI.Settings;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// ui-code-client-root jobs 10 and 11 (the settings screen's rows and key-bind rows) and the reward
/// panel's lootbox claimed from its buttons, each opened with the project's own layout.
/// </summary>
[Collection("Engine")]
public class SettingsKeyBindLootboxTests
{
    /// <summary>
    /// The event is taken from the pool and disposed by using, which returns it to the pool. Its
    /// target is set to the element it is sent to.
    /// </summary>
    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    /// <summary>
    /// A reward picked with one click is opened by the panel's Open button; the lootbox screen's
    /// claim button then gives the reward, closes the screen and leaves the terminal; a second box
    /// opens on a new screen.
    /// </summary>
    [Fact]
    public void TheOpenButtonOpensThePickedLootboxAndItsClaimButtonClosesTheScreen()
    {
        Engine.Reset();
        // The exchange manager's cached instance is cleared. A loot table with one entry, whose
        // required and rewarded pools are empty references, is installed as Current.
        ExchangeLootManager._instance = null;
        LootExchangeInfoTable.Current = ScriptableObject.CreateInstance<LootExchangeInfoTable>();
        LootExchangeInfoTable.Current.Items = new List<LootExchangeInfo> { new LootExchangeInfo { RequiredItem = new ResourceAssets.RewardPoolRef(), RewardedItem = new ResourceAssets.RewardPoolRef() } };
        var menus = new GameObject("UserDataMenu").AddComponent<UserDataMenuController>();
        menus.HoldToSkip = ScriptableObject.CreateInstance<InputActionReference>();
        menus.HoldToSkip.Set(new InputAction("HoldToSkip"));

        var progression = new GameObject("Progression");
        progression.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/SYSALIN/Rewards/PlayerProgressionPanel.uxml");
        progression.AddComponent<PlayerProgressionPanel>();

        var playerObject = new GameObject("LocalPlayer");
        // The player object stays inactive until its PhotonView, locomotion, parameters and
        // NetworkedPlayer are added and Locomotion is assigned. Then they all start together.
        playerObject.SetActive(false);
        playerObject.AddComponent<Photon.Pun.PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        var player = playerObject.AddComponent<NetworkedPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        // Each reward carries a box GUID, BOX-A or BOX-B, while its DataModel GUID is VISOR or
        // BOOTS. After claiming, the player should hold a reward with the DataModel GUID and
        // quantity 1, and none with the GUID of box.Data.
        var first = new RewardModel(GUIDUnion.Parse("BOX-A"), 1);
        first.DataModel.Guid = GUIDUnion.Parse("VISOR");
        var second = new RewardModel(GUIDUnion.Parse("BOX-B"), 1);
        second.DataModel.Guid = GUIDUnion.Parse("BOOTS");
        player.Rewards.AddRange(new[] { first, second });

        // The panel is expected to create its lootbox screen from this prefab, which carries the
        // display, its document and the animator.
        var lootboxPrefab = Engine.CreatePrefab("LootBoxOpen");
        var display = lootboxPrefab.AddComponent<LootboxRewardDisplay>();
        display.Doc = lootboxPrefab.AddComponent<UIDocument>();
        display.Doc.visualTreeAsset = VisualTreeAsset.Load("src/LootboxRewardDisplay.uxml");
        display.animator = new GameObject("LootboxAnimator").AddComponent<RewardItemLootBoxAnimator>();

        var terminalObject = new GameObject("Terminal");
        // The reward panel is a child of the terminal, so activating the terminal once starts
        // both, after the panel has its terminal, prefab and entry template.
        terminalObject.SetActive(false);
        var go = new GameObject("RewardPanel");
        go.transform.SetParent(terminalObject.transform);
        terminalObject.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var terminal = terminalObject.AddComponent<TerminalScreen>();
        terminal.virtualCamera = terminalObject.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        terminal.interactClicker = terminalObject.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/SYSALIN/Rewards/RewardPanel.uxml");
        var panel = go.AddComponent<RewardPanel>();
        panel.terminal = terminal;
        panel.LootBoxOpenPrefab = lootboxPrefab;
        panel.exchangeEntryPrefab = VisualTreeAsset.Load("src/ExchangeEntry.uxml");
        terminalObject.SetActive(true);
        Engine.RunFrames(3);

        // The loop runs twice, so the second box shows that a new screen opens after the first was
        // destroyed.
        foreach (var box in new[] { first, second })
        {
            terminal.SetPanelActive(true);
            Engine.RunFrames(20);
            // Entries reads the reward list's content container. Each entry's userData is the
            // RewardModel it shows, which is how the box's own entry is found.
            var entry = Entries(panel).Single(e => e.userData == box);
            Click(entry);
            Engine.RunFrames(3);
            Click(panel.openButton);
            Engine.RunFrames(3);
            var screen = RewardPanel.lootboxScreen;
            // SendMessage calls any LootboxOpened method on the components of the animator's
            // object. The terminal is expected to still be active until the claim.
            screen.animator.gameObject.SendMessage("LootboxOpened");
            Assert.True(terminal.isActive);

            Click(screen.claimButton);
            Engine.RunFrames(20);
            // Unity's == reports a destroyed object as equal to null, so the check uses == rather
            // than Assert.Null.
            Assert.True(screen == null);
            Assert.False(terminal.isActive);
            Assert.Contains(player.Rewards, r => r.Guid.Equals(box.DataModel.Guid) && r.Quantity == 1);
            Assert.DoesNotContain(player.Rewards, r => r.Guid.Equals(box.Data.Guid));
        }
    }

    /// <summary>
    /// Job 12 through the settings screen: the key-bind tab shows a row for each entry of the
    /// control list, with its action's key; a key pressed on a clicked row rebinds its action and
    /// is saved, Escape keeps the old key.
    /// </summary>
    [Fact]
    public void TheKeyBindTabShowsTheControlListsKeysAndARowRebindsItsAction()
    {
        Engine.Reset();
        // The key-bind save file is deleted first, so the later read sees only what this test
        // writes.
        string savePath = LocalSaveHelper.PATH + "/" + LocalSaveHelper.CUSTOM_KEYBINDS + ".txt";
        File.Delete(savePath);
        var asset = ScriptableObject.CreateInstance<InputActionAsset>();
        // Interact is bound to the F key in the gameplay map. The same action backs both the
        // HoldAction reference and the control list's Use entry.
        var interact = asset.AddActionMap(InputService.INPUTMAP_GAMEPLAY).AddAction("Interact", binding: "<Keyboard>/f");
        var references = ScriptableObject.CreateInstance<InputActionReferences>();
        references.HoldAction = InputActionReference.Create(interact);
        Resources.Register(InputService.INPUT_ACTION_ASSET_PATH, references);
        var controls = ScriptableObject.CreateInstance<SettingsControlList>();
        controls.groups = new List<SettingsControlList.Group>
        {
            new SettingsControlList.Group
            {
                Name = new DefaultableLocalizedString("Ship", null),
                InputEntrys = new List<SettingsControlList.InputEntry>
                {
                    new SettingsControlList.InputEntry
                    {
                        Name = new DefaultableLocalizedString("Use", null),
                        InputActionBindingReferences = new List<SettingsControlList.InputActionBindingReference>
                        {
                            new SettingsControlList.InputActionBindingReference { InputActionReference = InputActionReference.Create(interact) }
                        }
                    },
                    new SettingsControlList.InputEntry { Name = new DefaultableLocalizedString("Divider", null) }
                }
            }
        };
        Resources.Register(InputKeyBinding.SETTINGS_CONTROL_LIST_PATH, controls);
        // The cached control list and input service are cleared, so Initialize works from the
        // resources registered above.
        SettingsControlList._instance = null;
        InputService._instance = null;
        Routines.RunToEnd(InputService.Instance.Initialize());

        var panel = OpenSettings();
        // Only the Use entry is expected to produce a row, because the Divider entry has no
        // binding references. Single fails if a second row appears.
        var row = panel._settings.OfType<Settings_KeyBind>().Single().panel.Query<KeyBindSettingsEntryVE>().ToList().Single();
        Assert.Equal("Use", row.Q<Label>("keybindName").text);
        Assert.Equal(KeyCode.F, row.Key);

        // Clicking the key button makes the row wait for a key. Escape leaves the binding on F,
        // while G rebinds Interact to <Keyboard>/g. The override is then written to the save file
        // with its Action and Path fields.
        Click(row.keyButton);
        Press(row, KeyCode.Escape);
        Assert.Equal(KeyCode.F, row.Key);

        Click(row.keyButton);
        Press(row, KeyCode.G);
        Assert.Equal("<Keyboard>/g", interact.bindings[0].effectivePath);
        Assert.Contains("\"Action\":\"Interact\",\"Path\":\"<Keyboard>/g\"", File.ReadAllText(savePath));
        File.Delete(savePath);
        InputService.Instance.Shutdown();
    }

    /// <summary>
    /// Jobs 10 and 11: the settings screen opens with the visual tab's rows for the shipped
    /// graphics settings, each showing its default; a choice picked in a row is a change, so
    /// Close asks, and Apply saves the choice to Settings.json.
    /// </summary>
    [Fact]
    public void TheSettingsScreenShowsTheShippedRowsAndAnEditedChoiceIsAskedAboutAndSaved()
    {
        Engine.Reset();
        Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        // The project's shipped GameSettings.json is registered under DEFAULTS_PATH before the
        // panel opens, so the rows show those defaults.
        Resources.Register(GameSettings.DEFAULTS_PATH, ProjectTextAsset("src/UI/Settings/Resources/GameSettings.json"));
        var panel = OpenSettings();
        var popup = panel.leavePopup;
        // The apply popup gets its layout and a localization provider before the panel uses it.
        popup.doc = popup.gameObject.AddComponent<UIDocument>();
        popup.doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Popup/ApplyPopup.uxml");
        popup.localization = popup.gameObject.AddComponent<UILocalizationProvider>();

        // The first four dropdown rows of the visual tab are checked by setting name and by the
        // value shown: ShadowQuality medium, TextureQuality high, VfxQuality complete and
        // VolumetricRendering medium.
        var rows = panel._settings.OfType<Settings_Visual>().Single().panel.Query<DropdownSettingEntryVE>().ToList().Take(4).ToList();
        Assert.Equal(new[] { "ShadowQuality", "TextureQuality", "VfxQuality", "VolumetricRendering" }, rows.Select(r => r.settingName));
        Assert.Equal(new[] { "#settings_medium", "#settings_high", "#settings_complete", "#settings_medium" }, rows.Select(r => r.dropdown.value));
        Assert.False(panel._settingsCopy.HasChanges());

        // Setting ShadowQuality to high marks the copy as changed. Close then shows the apply
        // popup instead of closing, and the popup's Apply button saves the change.
        rows[0].dropdown.value = "#settings_high";
        Assert.True(panel._settingsCopy.HasChanges());
        Click(panel._doc.rootVisualElement.Q<Button>("close"));
        Assert.True(popup.gameObject.activeSelf);
        Click(popup.doc.rootVisualElement.Q<Button>("apply"));
        Engine.RunFrames(2);

        // The saved file is read back from SavedFiles as a SettingsModel. ShadowQuality now holds
        // 3, the untouched TextureQuality holds 1, and after Apply the copy reports no changes.
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]);
        Assert.Equal(3, saved.ShadowQuality);
        Assert.Equal(1, saved.TextureQuality);
        Assert.False(panel._settingsCopy.HasChanges());
        Resources.Unregister(GameSettings.DEFAULTS_PATH);
    }

    /// <summary>
    /// The settings screen as the menu opens it, with its own layout and tab template.
    /// </summary>
    static SettingsUIPanel OpenSettings()
    {
        // SettingsManager is started, and the tab template registered, before the panel's object
        // is created.
        Routines.RunToEnd(SettingsManager.Instance.Initialize());
        Resources.Register("Templates/UI_Settings_Tabs", VisualTreeAsset.Load("src/UI/Settings/Resources/Templates/UI_Settings_Tabs.uxml"));
        var go = new GameObject("Settings");
        go.SetActive(false);
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/Settings/SettingsUIPanel.uxml");
        var panel = go.AddComponent<SettingsUIPanel>();
        // The popup and an empty tooltip list are assigned while the panel's object is still
        // inactive, so both are in place when the panel starts.
        panel.leavePopup = new GameObject("ApplyPopup").AddComponent<ApplyPopup>();
        panel.TooltipsList = ScriptableObject.CreateInstance<SettingsTooltipsList>();
        panel.TooltipsList.TooltipsList = new List<SettingsTooltipsList.SettingTooltip>();
        go.SetActive(true);
        return panel;
    }

    /// <summary>
    /// A text file of the project as the engine imports it, found from the test's folder up.
    /// </summary>
    static TextAsset ProjectTextAsset(string path)
    {
        // Walks up from the test binary's folder until the relative path exists there. If no
        // ancestor holds the file, Parent eventually yields null and dir.FullName throws.
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, path)))
            dir = dir.Parent;
        return new TextAsset(File.ReadAllText(Path.Combine(dir.FullName, path)));
    }

    static void Press(VisualElement element, KeyCode key)
    {
        // The '\0' character gives the event only its KeyCode, so the row reacts to the key
        // itself.
        using (KeyDownEvent evt = KeyDownEvent.GetPooled('\0', key))
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    /// <summary>
    /// Every child of the content container is cast to RewardVE, so any other element makes Cast
    /// throw.
    /// </summary>
    static List<RewardVE> Entries(RewardPanel panel) => panel.rewardContainer.BaseView.contentContainer.Children().Cast<RewardVE>().ToList();
}
