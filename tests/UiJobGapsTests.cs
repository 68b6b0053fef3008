/*
 * Checks client UI and gameplay components in a simulated engine, one xUnit fact per job. Each
 * fact resets the engine, builds GameObjects and components by hand, and often keeps an object
 * inactive while it assigns fields. It then runs frames with Engine.RunFrames or calls handlers
 * directly, and asserts on component fields, UI Toolkit styles and classes, or Photon state.
 * Several facts swap out shared statics, such as the player profile, the achievement container, a
 * registered resource, the menu init flag, the emphasized objective panel and the active missions,
 * and put them back in finally blocks. The Engine collection keeps these facts from running in
 * parallel with each other.
 */
using Gameplay.Carryables;
using System.Linq;
using Photon.Pun;
using SYSALIN.Game.Missions;
using UI.Popup;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The jobs of shared/jobs/ui-code-client-root.md, each from its entry.
/// </summary>
[Collection("Engine")]
public class UiJobGapsTests
{
    /// <summary>
    /// Job 14, voice chat: the bootstrap in a room starts Vivox, makes its adapter the voice
    /// service, publishes the local cloud ID and joins; the self-mute then reaches the room.
    /// </summary>
    [Fact]
    public void TheVoiceBootstrapJoinsTheRoomsVoiceAndTheSelfMuteReachesTheRoom()
    {
        // Each fact here begins with Engine.Reset, so it starts from the engine's reset state
        // rather than from whatever an earlier fact in the same collection left behind.
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var voip = new GameObject("Voip").AddComponent<VoipBoostrap>();
        // Awake runs when the component is added to an active object, but Start waits for a frame,
        // so two frames let the bootstrap's start-up finish before the connection is checked.
        Engine.RunFrames(2);

        // Assert.Same checks reference identity, so the service singleton must be the bootstrap's
        // own adapter object and not an equal copy.
        Assert.Same(voip.adapter, VoipService.Instance);
        Assert.Equal(IVoipService.VoiceChatConnectionState.Connected, VoipService.Instance.Status);
        Assert.NotNull(ThisPlayer.cloudID);
        Assert.Equal(ThisPlayer.AudioChannel, voip.adapter.AudioChannel);

        VoipService.Instance.MuteSelf(true);
        Assert.True(VoipService.Instance.IsMutedSelf);
        // The mute must show up as a custom property of the local Photon player, not only as a
        // flag inside the voice service.
        Assert.Equal(true, PhotonNetwork.LocalPlayer.CustomProperties[VivoxPhotonApplier.MICROPHONE_MUTE_PROPERTY]);
    }

    /// <summary>
    /// Job 52, on-screen debug lines: a line set twice shows its last value on the next GUI pass.
    /// </summary>
    [Fact]
    public void ADebugLineShowsItsLastValueOnScreen()
    {
        Engine.Reset();
        // The same key is written twice, 60 and then 58, to show that a key holds one line whose
        // value is replaced rather than appended.
        ScreenDebug.UpdateDebugLine("debug-fps", 60);
        ScreenDebug.UpdateDebugLine("debug-fps", 58);
        Engine.RunFrames(1);

        // Labels are drawn as "key: value", so the second write must appear as "debug-fps: 58" and
        // the first must be gone.
        Assert.Contains("debug-fps: 58", GUI.DrawnLabels);
        Assert.DoesNotContain("debug-fps: 60", GUI.DrawnLabels);
    }

    /// <summary>
    /// Job 17, crew panel stats: the seat the local player takes marks the local player's sync
    /// only, not a crewmate's; getting up clears it.
    /// </summary>
    [Fact]
    public void ATakenSeatMarksOnlyTheSittingPlayersSync()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A second, non-local player with actor number 2 gives the room a crewmate whose sync must
        // stay untouched.
        var bob = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(bob);
        var mine = Sync(PhotonNetwork.LocalPlayer.ActorNumber);
        var bobs = Sync(bob.ActorNumber);
        var seat = new GameObject("Seat");
        // The seat stays inactive while its components are added, so their Awake waits until the
        // carrier is assigned and the object is activated.
        seat.SetActive(false);
        var view = seat.AddComponent<PhotonView>();
        // The seat's view hands over ownership on request, and the chair's ownership callback is
        // driven by hand below.
        view.OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Carrier>();
        seat.SetActive(true);
        Engine.RunFrames(1);

        // Sitting must mark only the local player's sync; Bob's flag stays false and his taken
        // chair stays null.
        chair.TrySitInChair();

        Assert.True(mine.InOtherChair.Value);
        Assert.False(bobs.InOtherChair.Value);
        Assert.Null(bobs.takenChair);
        // The callback is given no new owner and the local player as the previous owner, which
        // stands for getting up, and the local flag must then clear.
        chair.OnOwnerChange(null, PhotonNetwork.LocalPlayer);
        Assert.False(mine.InOtherChair.Value);
    }

    /// <summary>
    /// Builds a stats sync on its own object whose PhotonView is owned by the given actor number,
    /// so each sync belongs to exactly one player.
    /// </summary>
    static CoopBuddyStatsSync Sync(int actor)
    {
        var go = new GameObject("Sync" + actor);
        go.AddComponent<PhotonView>().OwnerActorNr = actor;
        return go.AddComponent<CoopBuddyStatsSync>();
    }

    /// <summary>
    /// Job 34, personal loadout: Start builds a tab of the vanity category's items, one button
    /// per voiced emote and the preview character; the emote toggle opens and closes the emotes.
    /// </summary>
    [Fact]
    public void TheLoadoutTerminalBuildsItsCategoryAndEmotesAndTogglesTheEmotes()
    {
        Engine.Reset();
        // Only the wave emote gets a voice clip, and the single emote item asserted below shows
        // that the voiceless emote gets no button.
        var emotes = ScriptableObject.CreateInstance<EmoteContainer>();
        var wave = ScriptableObject.CreateInstance<Emote>();
        wave.name = "LOADOUT-WAVE";
        wave.customVoice = new[] { new AudioClip() };
        var mute = ScriptableObject.CreateInstance<Emote>();
        mute.name = "LOADOUT-MUTE";
        emotes.TryRegisterAsset(wave);
        emotes.TryRegisterAsset(mute);
        // The definition is looked up with the GUID parsed from the same string as the asset's
        // name, giving the registered wave.
        var waveDef = emotes.Get(GUIDUnion.Parse("LOADOUT-WAVE"));
        var vanity = ScriptableObject.CreateInstance<UI.PersonalLoadout.VanityCategoryContainer>();
        // One vanity category uses the emote container and names the wave as both its default and
        // its only unlockable, which is why one slotted button is expected.
        vanity.Assets.Add(new UI.PersonalLoadout.VanityCategoryDef
        {
            Presentable = { Name = "emote", InGameName = "EMOTES" },
            Container = emotes,
            DefaultContainer = waveDef,
            UnlockablePresentables = { waveDef }
        });
        var go = new GameObject("LoadoutTerminal");
        // The terminal object stays inactive until its document, camera, prefabs and screen are
        // all assigned at activation.
        go.SetActive(false);
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/PersonalLoadout/PersonalLoadoutTerminal.uxml");
        var expBar = go.AddComponent<RewardExpBar>();
        expBar.OpenLogBookBtn = go.AddComponent<UnityEngine.UI.Button>();
        var camera = new GameObject("RenderCamera");
        camera.AddComponent<Camera>();
        // The render camera is a child of the terminal object, inside the terminal's own
        // hierarchy.
        camera.transform.SetParent(go.transform);
        var terminal = go.AddComponent<UI.PersonalLoadout.PersonalLoadoutTerminal>();
        terminal.UnlockItemPrefab = VisualTreeAsset.Load("src/UI/PersonalLoadout/LoadoutItem.uxml");
        terminal.TerminalScreen = go.AddComponent<Gameplay.Terminals.TerminalScreen>();
        terminal.CharacterRendererPrefab = new GameObject("Character");
        terminal.CharacterRendererPrefab.AddComponent<Animator>();
        go.SetActive(true);
        // Three frames cover Start and the terminal's initialization before its lookup tables are
        // read.
        Engine.RunFrames(3);

        Assert.True(terminal.initialized);
        Assert.Single(terminal.playerLookup.lookupButtonsSlotted[emotes]);
        Assert.Single(terminal.emoteItems);
        Assert.NotNull(UI.PersonalLoadout.PlayerRenderer.animator);
        // A pooled click event is sent to the toggle, and the using block disposes it back to the
        // pool.
        using (ClickEvent click = ClickEvent.GetPooled())
        {
            click.target = terminal.emotesPanelToggle;
            terminal.emotesPanelToggle.SendEvent(click);
        }
        // The first toggle, sent by the click, shows the panel as Flex; the direct call after it
        // flips the panel back to None.
        Assert.Equal(DisplayStyle.Flex, terminal.emotesPanel.style.display.value);
        terminal.OnEmotesPanelToggled();
        Assert.Equal(DisplayStyle.None, terminal.emotesPanel.style.display.value);
    }

    /// <summary>
    /// Job 47, damage to the host: a batch naming an actor not in the room still damages the
    /// actors who are, once, and is cleared.
    /// </summary>
    [Fact]
    public void ADamageBatchWithAnUnknownActorDamagesTheKnownOneOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var health = new GameObject("PlayerCharacter").AddComponent<CustomCharacterHealth>();
        // Health starts at 100.
        health.CharacterAttribute = new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100f);
        // The local player's TagObject points at this health component, which the damage for that
        // actor is expected to reach.
        PhotonNetwork.LocalPlayer.TagObject = health;
        int actor = PhotonNetwork.LocalPlayer.ActorNumber;
        var distributorObject = new GameObject("ProjectileDamageDistributor");
        distributorObject.AddComponent<PhotonView>();
        var distributor = distributorObject.AddComponent<ProjectileDamageDistributor>();

        // Only the 17.5 may land: 100 − 17.5 = 82.5. Had the 4 from the call naming actor 99 also
        // reached this player, health would read 78.5, and a batch applied twice would leave 65.
        distributor.SendDamageToHost(17.5f, actor, actor);
        distributor.SendDamageToHost(4f, 99, actor);
        // Sixty frames give the distributor time to send and apply its batch.
        Engine.RunFrames(60);

        Assert.Equal(82.5f, health.CharacterAttribute.Value);
        // After it is applied, the batch list must be empty.
        Assert.Empty(distributor.DamageData);
    }

    /// <summary>
    /// Job 31, analytics: privacy terms accepted at an earlier start let data be collected at
    /// this one, without asking again.
    /// </summary>
    [Fact]
    public void PrivacyTermsAcceptedEarlierLetDataBeCollectedAtTheNextStart()
    {
        Engine.Reset();
        // Collection starts off, so the assertion below shows that the handler turned it on.
        AnalyticsManager.Instance.AllowDataCollection = false;
        var profile = new SYSALIN.Cloud.CloudLocalProfile();
        // The stored versions, licence 2 and privacy 1, match the popup versions set below, so
        // nothing has to be asked again.
        profile.Profile = new SYSALIN.Profile.PlayerProfileData { EULAVersionAccepted = 2, GDPRVersionAccepted = 1 };
        SYSALIN.Profile.PlayerProfile.instance = profile;
        var go = new GameObject("Licensing");
        go.SetActive(false);
        var handler = go.AddComponent<LicensingHandler>();
        handler.EULA = go.AddComponent<UI.Popup.LinkPopupController>();
        handler.EULA.Version = 2;
        handler.GDPR = go.AddComponent<UI.Popup.LinkPopupController>();
        handler.GDPR.Version = 1;
        go.SetActive(true);
        try
        {
            Engine.RunFrames(2);
            Assert.True(AnalyticsManager.Instance.AllowDataCollection);
        }
        finally
        {
            // The profile singleton is cleared even when the assertion fails, so later facts do
            // not see this profile.
            SYSALIN.Profile.PlayerProfile.instance = null;
        }
    }

    /// <summary>
    /// Job 30, career screens: a claimed achievement's entry shows it claimed at once and the
    /// unclaimed count drops.
    /// </summary>
    [Fact]
    public void AClaimedAchievementShowsClaimedAndLeavesTheUnclaimedCount()
    {
        Engine.Reset();
        // The current profile and container are kept so that the finally block can restore them.
        var profile = SYSALIN.Profile.PlayerProfile.instance;
        var container = ResourceAssets.AchievementContainer.Instance;
        SYSALIN.Profile.PlayerProfile.instance = null;
        SYSALIN.Profile.PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<SYSALIN.Profile.PlayerProfileLoader>();
        // Frames run until the loader has installed a local cloud profile, bounded at 100 so that
        // a loader that never does so cannot hang the run.
        for (int i = 0; i < 100 && !(SYSALIN.Profile.PlayerProfile.instance is SYSALIN.Cloud.CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        // A fresh container holds only the achievement registered below, so Assets[0] is that
        // achievement and the screen lists one entry.
        ResourceAssets.AchievementContainer.Instance = ScriptableObject.CreateInstance<ResourceAssets.AchievementContainer>();
        try
        {
            var achievement = ScriptableObject.CreateInstance<Achievement>();
            achievement.name = "ACH-W5-DONE";
            achievement.Visibility = Achievement.AchievementVisibility.Visible;
            achievement.RequiredForCompletion = 2;
            achievement.LocalMetric = new PlayerMetricUseJetpackDashLocal();
            achievement.LocalMetric.Activate(2);
            ResourceAssets.AchievementContainer.Instance.TryRegisterAsset(achievement);
            ResourceAssets.AchievementContainer.Instance.Assets[0].tokens = 3;
            // The achievement is marked complete in the profile so that it can be claimed.
            SYSALIN.Profile.PlayerProfile.instance.Achievements.SetAchievementComplete(GUIDUnion.Parse("ACH-W5-DONE"));
            var go = new GameObject("Achievements");
            go.SetActive(false);
            var screen = go.AddComponent<AchievementsUIController>();
            screen.Doc = go.AddComponent<UIDocument>();
            screen.Doc.visualTreeAsset = VisualTreeAsset.Load("src/AchievementsUIController.uxml");
            screen.template = VisualTreeAsset.Load("src/AchievementEntry.uxml");
            screen.AssetContainer = ResourceAssets.AchievementContainer.Instance;
            go.SetActive(true);
            Engine.RunFrames(2);
            // Single throws unless exactly one entry is listed.
            var (def, entry) = screen.Entries.Single();

            // The claim goes through the screen, and three frames let the entry and the counter
            // refresh.
            screen.Claim(def);
            Engine.RunFrames(3);

            Assert.Equal((int)TaskVisualState.Claimed, entry._state.StateIndex);
            // With one achievement listed and none left unclaimed, the counter reads 0/1.
            Assert.Equal("0/1", screen.entryCount.text);
        }
        finally
        {
            SYSALIN.Profile.PlayerProfile.instance = profile;
            ResourceAssets.AchievementContainer.Instance = container;
        }
    }

    /// <summary>
    /// Job 10, settings screen: restoring puts an applied choice back to its shipped default.
    /// </summary>
    [Fact]
    public void RestoringTheSettingsPutsAnAppliedChoiceBackToItsDefault()
    {
        Engine.Reset();
        // The post-processing object is kept across scene loads while the settings are applied.
        Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        var dir = new System.IO.DirectoryInfo(System.AppContext.BaseDirectory);
        // Walks up from the test binaries' folder until the repository's defaults file is found;
        // at the filesystem root Parent is null, so a missing file ends in an exception and not in
        // an endless loop.
        while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "src/UI/Settings/Resources/GameSettings.json")))
        {
            dir = dir.Parent;
        }
        // The file's text is registered as the defaults resource that GameSettings reads.
        Resources.Register(GameSettings.DEFAULTS_PATH, new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "src/UI/Settings/Resources/GameSettings.json"))));
        try
        {
            var memento = new UI.Settings.SettingsMemento { settingsInstance = new GameSettings() };
            // The first setting of the first graphics group is the shadows list, and the cast
            // throws if that slot holds another setting type.
            var shadows = (StringListSetting)memento.settingsInstance.Graphics.Settings[0].settings[0];
            // The choice is set to high and applied, so the reset has an applied value to undo.
            shadows.SetValue("#settings_high");
            memento.ApplySettings();

            memento.ResetMemento();

            // Medium is the shipped default in the defaults file.
            Assert.Equal("#settings_medium", shadows.Value);
        }
        finally
        {
            // The defaults resource is unregistered so that later facts do not read it.
            Resources.Unregister(GameSettings.DEFAULTS_PATH);
        }
    }

    /// <summary>
    /// Job 5, popups: a confirmation answered from its cancel button leaves the menu stack, and the
    /// title menu under it shows again.
    /// </summary>
    [Fact]
    public void ACancelledConfirmationLeavesTheMenuStackAndTheTitleShowsAgain()
    {
        Engine.Reset();
        // The static init flag is cleared so this controller initializes afresh, and the finally
        // block clears it again.
        MenuScreenController._isInitialized = false;
        var controller = new GameObject("Menus").AddComponent<MenuScreenController>();
        controller.TitleMenu = Screen<TitleMenu>();
        controller.EscapeMenu = Screen<ConfirmMenuScreen>();
        controller.MatchMakingMenu = Screen<MatchMakingMenu>();
        controller.Codex = Screen<PopupConfirmationScreen>();
        controller.Settings = Screen<UI.Settings.SettingsUIPanel>();
        controller.LeavePopup = Screen<UI.Popup.ApplyPopup>();
        controller.ConfirmPopup = Screen<ConfirmPopup>();
        controller.GroupInvitePopup = Screen<GroupInvitePopup>();
        controller.EnterJoinCodePopup = Screen<EnterJoinCodePopup>();
        controller.GetJoinCodePopup = Screen<GetJoinCodePopup>();
        controller.ReportCodePopup = Screen<ReportPopup>();
        controller.KeybindPopup = Screen<KeyBindPopup>();
        controller.MessagePopup = Screen<UI.Popup.MessagePopup>();
        controller.NoRoomsAvailablePopup = Screen<NoRoomsAvailablePopup>();
        // Only the confirmation popup gets a document and localization, because the cancel path
        // runs through its layout.
        var confirm = (ConfirmPopup)controller.ConfirmPopup;
        confirm.doc = confirm.gameObject.AddComponent<UIDocument>();
        confirm.doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/Popup/ConfirmPopup.uxml");
        confirm.localization = confirm.gameObject.AddComponent<UILocalizationProvider>();
        try
        {
            // One hundred twenty frames let the controller initialize and bring up the title menu.
            Engine.RunFrames(120);
            controller.ShowConfirmationPopup("Quit", "Quit?", () => { });
            // The title menu plus the confirmation make two open screens.
            Assert.Equal(2, controller.OpenCount);

            using (ClickEvent click = ClickEvent.GetPooled())
            {
                click.target = confirm.CancelButton;
                confirm.CancelButton.SendEvent(click);
            }

            // Cancelling pops the confirmation, leaving one open screen, and the title menu is
            // active again.
            Assert.Equal(1, controller.OpenCount);
            Assert.True(controller.TitleMenu.gameObject.activeSelf);
        }
        finally
        {
            MenuScreenController._isInitialized = false;
        }
    }

    /// <summary>
    /// Builds a menu screen on an inactive object named after its type, so its Awake waits until
    /// the controller activates it.
    /// </summary>
    static T Screen<T>() where T : MenuScreen
    {
        var screenObject = new GameObject(typeof(T).Name);
        screenObject.SetActive(false);
        return screenObject.AddComponent<T>();
    }

    /// <summary>
    /// Job 6, networking: a connected client is not connected again when the reconnect time
    /// passes.
    /// </summary>
    [Fact]
    public void AConnectedClientIsNotReconnectedWhenTheReconnectTimePasses()
    {
        Engine.Reset();
        var service = new GameObject("PhotonService").AddComponent<PhotonService>();
        // The reconnect interval is shortened to one second so that the frames below run past it.
        service.timeBetweenReconnects = 1f;
        PhotonNetwork.ConnectUsingSettings();
        Engine.RunFrames(3);
        // After three frames the client reports a Photon connection.
        Assert.True(Main.photonStatus);

        Engine.RunFrames(120);

        // A connected client keeps its disconnected timer at zero and starts no new connect.
        Assert.Equal(0f, service._timeDisconnected);
        Assert.False(Main.connectInProgress);
        Assert.True(PhotonNetwork.IsConnectedAndReady);
    }

    /// <summary>
    /// Job 15, HUD shell: the HUD toggle key hides the HUD and shows it again; while the main menu
    /// is open it changes nothing.
    /// </summary>
    [Fact]
    public void TheHudToggleKeyHidesAndShowsTheHudButNotUnderTheMainMenu()
    {
        Engine.Reset();
        var hudObject = new GameObject("MainHUD");
        // The HUD object stays inactive, so the toggle handler is called directly rather than
        // through input.
        hudObject.SetActive(false);
        var hud = hudObject.AddComponent<UI.MainHUD.MainHUDUI>();
        hud.doc = hudObject.AddComponent<UIDocument>();
        var menu = new GameObject("Menu");
        // The menu controller is registered while its object is inactive, which stands for the
        // main menu being closed.
        menu.SetActive(false);
        UI.MainHUD.MenuController.Instance = menu.AddComponent<UI.MainHUD.MenuController>();
        // The toggle state starts as visible, so the first toggle hides the HUD.
        UI.MainHUD.MainHUDUI.UIToggleState = true;

        hud.ToggleInputPerformed(default);
        Assert.Equal(DisplayStyle.None, hud.doc.rootVisualElement.style.display.value);
        hud.ToggleInputPerformed(default);
        Assert.Equal(DisplayStyle.Flex, hud.doc.rootVisualElement.style.display.value);

        // With the menu object active, the toggle must leave both the state and the display
        // unchanged.
        menu.SetActive(true);
        hud.ToggleInputPerformed(default);
        Assert.True(UI.MainHUD.MainHUDUI.UIToggleState);
        Assert.Equal(DisplayStyle.Flex, hud.doc.rootVisualElement.style.display.value);
    }

    /// <summary>
    /// Job 25, mission tracker: a mission that ends in success shows its success state on its
    /// entry in the HUD's mission list, whose name then blinks as a success.
    /// </summary>
    [Fact]
    public void AMissionEndedInSuccessShowsItsSuccessState()
    {
        Engine.Reset();
        // The mission singleton needs its active-mission sprite renderer before any mission
        // starts.
        new GameObject("Missions").AddComponent<Mission_Singleton>().missionActiveSprite = new GameObject("MissionActive").AddComponent<SpriteRenderer>();
        var hud = new GameObject("MissionsHUD");
        hud.SetActive(false);
        // The tracker object stays inactive until its display prefabs are assigned.
        hud.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/MissionListUIController.uxml");
        var tracker = hud.AddComponent<MissionListUIController>();
        tracker.missionPrefabs = new MissionDisplayPrefabs
        {
            Mission = VisualTreeAsset.Load("src/MissionDisplayPrefabs.Mission.uxml"),
            MainObjective = VisualTreeAsset.Load("src/MissionDisplayPrefabs.MainObjective.uxml"),
            OptionalObjective = VisualTreeAsset.Load("src/MissionDisplayPrefabs.OptionalObjective.uxml"),
        };
        tracker.missionEmphasizedPrefabs = new MissionEmphasizedDisplayPrefabs();
        hud.SetActive(true);
        Engine.RunFrames(1);
        var data = ScriptableObject.CreateInstance<MissionData>();
        data.missionTextDefaultable = new DefaultableLocalizedString("Hold on", null);
        // One behaviour gives the mission one objective entry in the list.
        data.MissionBehaviours = new System.Collections.Generic.List<MissionBehaviour> { new OpenDoor() };
        var mission = new Mission(data);
        try
        {
            // The mission is started and then ended at once, with no frames between.
            mission.StartMission();
            mission.EndMission(MissionResult.Success);

            var listed = hud.GetComponent<UIDocument>().rootVisualElement.Q("missions-list");
            // The entry's state element must hold the success state's index straight after the
            // end.
            Assert.Equal((int)MissionObjectiveState.Success, listed.Q<StateVE>(className: "mission-state").StateIndex);
            // Six hundred frames let the name label take the success class.
            Engine.RunFrames(600);
            Assert.Contains(MissionDisplay.SUCCESS_MISSION_CLASSNAME, listed.Q<Label>(className: "mission-name__label").GetClasses());
        }
        finally
        {
            // The mission is removed from the shared active list so that later facts do not see
            // it.
            LocalClientObjectiveController.Instance.ActiveMissions.Remove(mission);
        }
    }

    /// <summary>
    /// Job 9, preserved sessions: hosting a preserved session plays the quest and ship it was
    /// saved with.
    /// </summary>
    [Fact]
    public void HostingAPreservedSessionPlaysItsSavedQuestAndShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        var manager = host.AddComponent<GameSessionManager>();
        var preserved = new PreservedGameSession
        {
            PreservedQuest = new PreservedQuest { QuestAsset = GUIDUnion.Parse("Q-W5-SAVED") },
            Ship = GUIDUnion.Parse("SHIP-W5-SAVED")
        };
        GameSession hosted = null;

        // The callback runs before the next line here; if it did not, hosted would stay null and
        // the assertions after it would throw on it.
        GameNetworkSessionManager.HostGameSession(preserved).Then(session => hosted = session);

        Assert.Same(manager.GameSession, hosted);
        Assert.Equal(GUIDUnion.Parse("Q-W5-SAVED"), hosted.SessionQuestAsset.GUID);
        Assert.Equal(GUIDUnion.Parse("SHIP-W5-SAVED"), hosted.Ship);
        // The manager records that the session began from a preserved one.
        Assert.True(manager.StartedFromPreserved);
    }

    /// <summary>
    /// Job 19, pilot HUD: on its shipped layout the cruise status reads the cruise mode, and a
    /// power loss swaps the powered HUD for the power-off notice.
    /// </summary>
    [Fact]
    public void ThePilotHudShowsTheCruiseModeAndThePowerLoss()
    {
        Engine.Reset();
        var go = new GameObject("PilotHUD");
        go.SetActive(false);
        var hud = go.AddComponent<UI.PilotHUD.PilotHUD>();
        hud.Doc = go.AddComponent<UIDocument>();
        hud.Doc.visualTreeAsset = VisualTreeAsset.Load("src/UI/PilotHUD/PilotHUD.uxml");
        // The ship needs a payload manager, and the HUD reads cruise mode from the cruise control
        // module.
        hud.ship = go.AddComponent<Gameplay.SpacePlatforms.MovingSpacePlatform>();
        hud.ship.payloadManager = go.AddComponent<CarryablePayloadManager>();
        hud.cruiseControl = go.AddComponent<SYSALIN.Ship.Modules.CruiseControlModule>();
        go.SetActive(true);
        Engine.RunFrames(1);
        var root = hud.Doc.rootVisualElement;

        // Cruise on sets the status label to ACTIVE; power off hides the powered block and shows
        // the power-off notice.
        hud.CruiseModeStatusChanged(true);
        hud.PowerChanged(false);

        Assert.Equal("ACTIVE", root.Q("status-root").Q<Label>().text);
        Assert.Equal(DisplayStyle.None, root.Q("power-on").style.display.value);
        Assert.Equal(DisplayStyle.Flex, root.Q("power-off").style.display.value);
        // Power coming back shows the powered block again.
        hud.PowerChanged(true);
        Assert.Equal(DisplayStyle.Flex, root.Q("power-on").style.display.value);

        // A HUD shown while the ship is in the void comes up dimmed.
        go.SetActive(false);
        // The HUD is turned off and on again while the ship is flagged as in the void, and on
        // coming back it is expected at 0.25 opacity.
        hud.modifierDisplayer = new UI.PilotHUD.ModifierDisplayer();
        hud.ship.cachedLocalToGlobal = Vector3.one;
        hud.ship.isInVoid.value = true;
        go.SetActive(true);
        Assert.Equal(0.25f, root.Q("areas-of-effect-container").style.opacity.value);
    }

    /// <summary>
    /// An item of the scene whose context says what using it does.
    /// </summary>
    class HoverItem : MonoBehaviour, Client.Player.Interactions.IContextInfoItem
    {
        /// <summary>
        /// The fact edits this public instance, and ContextInfo returns the same one, so the edits
        /// reach the hover panel.
        /// </summary>
        public SYSALIN.Client.Player.Interactions.ContextInfoViewModel Info = new SYSALIN.Client.Player.Interactions.ContextInfoViewModel();

        public SYSALIN.Client.Player.Interactions.ContextInfoViewModel ContextInfo => Info;
    }

    /// <summary>
    /// Job 23, context info: the item the local player hovers shows its action and its "verb
    /// noun" on the HUD's hover panel, and the hover ending clears it.
    /// </summary>
    [Fact]
    public void TheHoveredItemsActionShowsOnTheHoverPanelUntilTheHoverEnds()
    {
        Engine.Reset();
        var hudObject = new GameObject("ContextInfoDisplay");
        hudObject.SetActive(false);
        hudObject.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/ContextInfoDisplay.uxml");
        var display = hudObject.AddComponent<ContextInfoDisplay>();
        hudObject.SetActive(true);
        var console = new GameObject("Console");
        console.SetActive(false);
        // The interactable, the item and the provider share one object, so hovering the
        // interactable reaches the item's context.
        var interactable = console.AddComponent<SYSALIN.Client.Player.Interactions.AbstractInteractable>();
        var item = console.AddComponent<HoverItem>();
        item.Info.Action = "REROUTE POWER";
        item.Info.Verb = "Open";
        item.Info.Noun = "console";
        console.AddComponent<Client.Player.Interactions.ContextInfoProvider>();
        console.SetActive(true);
        var playerObject = new GameObject("LocalPlayer");
        // The local player stays inactive, and the hover update is called on it directly.
        playerObject.SetActive(false);
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        Engine.RunFrames(1);

        player.ManualInteractableHoverUpdate(interactable);
        Assert.Equal("REROUTE POWER", display.hoverContextVe.ttTitle.text);
        // The details line joins verb and noun with a space: "Open" and "console" give "Open
        // console".
        Assert.Equal("Open console", display.hoverContextVe.ttDetails.text);

        player.ManualInteractableHoverUpdate(null);
        // A null hover clears the title to an empty string.
        Assert.Equal("", display.hoverContextVe.ttTitle.text);
    }

    /// <summary>
    /// The panel is built from plain elements: an icon container holding a bar fill and a label
    /// with the centre-label class.
    /// </summary>
    [Fact]
    public void ADesecrationPanelStylesItsIconAndCountsTheSpawnersWaves()
    {
        Engine.Reset();
        var target = new GameObject("Shrine").AddComponent<SYSALIN.Space.OrbitObject>();
        target.presentation.MarkerIcon = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        var beh = new MissionDesecrationBC();
        beh.params_.targets.Add(target);
        // The spawner is set through the behaviour, and its wave events feed the panel's bar.
        beh.SetTargetSpawner(new GameObject("Spawner").AddComponent<Gameplay.NPC.AI.Spawner>());
        var panel = new EmphasizedDesecration { IconContainer = new VisualElement() };
        panel.IconContainer.Add(new BarFillVE { BarFill = new VisualElement() });
        var count = new Label();
        count.AddToClassList("emphasized-label-center");
        panel.IconContainer.Add(count);

        panel.BehaviourStart(beh);
        // A wave period of 3 out of 12 sets the fill to 3 / 12 = 0.25.
        beh._targetSpawner.NewWavePeriod(3, 12);

        var icon = panel.IconList[0].Q(className: EmphasizedObjectiveUIBase.EMPHASIZED_ICON);
        // The first icon is 52 units tall and shows the target's marker sprite texture as its
        // background.
        Assert.Equal(52f, panel.IconList[0].style.height.value.value);
        Assert.Same(target.presentation.MarkerIcon.texture, icon.style.backgroundImage.value.texture);
        Assert.Equal(0.25f, panel._progressBar.FillValue);
    }

    [Fact]
    public void AnInfestationPanelStylesItsIcon()
    {
        Engine.Reset();
        var target = new GameObject("Hive").AddComponent<SYSALIN.Space.OrbitObject>();
        target.presentation.MarkerIcon = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        // The infestation behaviour carries its spawner in a field rather than through a setter.
        var beh = new MissionInfestationBC { Spawner = new GameObject("Spawner").AddComponent<Gameplay.NPC.AI.Spawner>() };
        beh.params_.targets.Add(target);
        var panel = new EmphasizedInfestation { IconContainer = new VisualElement() };
        panel.IconContainer.Add(new BarFillVE { BarFill = new VisualElement() });
        var count = new Label();
        count.AddToClassList("emphasized-label-center");
        panel.IconContainer.Add(count);

        panel.BehaviourStart(beh);

        var icon = panel.IconList[0].Q(className: EmphasizedObjectiveUIBase.EMPHASIZED_ICON);
        Assert.Equal(52f, panel.IconList[0].style.height.value.value);
        Assert.Same(target.presentation.MarkerIcon.texture, icon.style.backgroundImage.value.texture);
    }

    /// <summary>
    /// After BehaviourEnd, the same 3-out-of-12 wave that gives 0.25 on a live panel must leave the
    /// fill elsewhere, showing that the panel no longer follows the spawner.
    /// </summary>
    [Fact]
    public void AnInfestationPanelEndsAndStopsFollowingItsSpawner()
    {
        Engine.Reset();
        var target = new GameObject("Hive").AddComponent<SYSALIN.Space.OrbitObject>();
        target.presentation.MarkerIcon = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        var beh = new MissionInfestationBC { Spawner = new GameObject("Spawner").AddComponent<Gameplay.NPC.AI.Spawner>() };
        beh.params_.targets.Add(target);
        var panel = new EmphasizedInfestation { IconContainer = new VisualElement() };
        panel.IconContainer.Add(new BarFillVE { BarFill = new VisualElement() });
        var count = new Label();
        count.AddToClassList("emphasized-label-center");
        panel.IconContainer.Add(count);
        panel.BehaviourStart(beh);

        panel.BehaviourEnd(beh);
        beh.Spawner.NewWavePeriod(3, 12);

        Assert.NotEqual(0.25f, panel._progressBar.FillValue);
    }

    /// <summary>
    /// An open-door objective has no emphasized panel, so starting it must keep the earlier panel
    /// and add nothing to the root.
    /// </summary>
    [Fact]
    public void AnObjectiveWithNoPanelLeavesTheEarlierPanelAlone()
    {
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var tracker = new GameObject("MissionsHUD").AddComponent<MissionListUIController>();
        // The tracker sits under a HUD canvas and receives an empty root for emphasized elements.
        tracker.transform.SetParent(new GameObject("Canvas").AddComponent<Canvas_HUD>().transform);
        tracker.emphasizedElementsRoot = new VisualElement();
        var display = new EmphasizedUIElementsDisplay
        {
            prefabs = new MissionEmphasizedDisplayPrefabs { emphasizedHolder = ScriptableObject.CreateInstance<VisualTreeAsset>() }
        };
        var earlier = new EmphasizedDesecration { PrefabRoot = new VisualElement(), IconContainer = new VisualElement() };
        // The static panel is set to the earlier panel here and cleared in the finally block.
        EmphasizedUIElementsDisplay.EmphasizedObjectiveUI = earlier;
        var targetObject = new GameObject("Door");
        targetObject.AddComponent<PhotonView>();
        var target = targetObject.AddComponent<SYSALIN.Space.OrbitObject>();
        // The door target is put in the ship's sector.
        target.sector = ship.sector;
        var beh = new OpenDoor();
        beh.params_.targets.Add(target);
        try
        {
            display.BehaviourStart(beh);

            Assert.Same(earlier, EmphasizedUIElementsDisplay.EmphasizedObjectiveUI);
            Assert.Equal(0, tracker.emphasizedElementsRoot.childCount);
        }
        finally
        {
            EmphasizedUIElementsDisplay.EmphasizedObjectiveUI = null;
        }
    }
}
