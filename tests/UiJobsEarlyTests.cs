using System.Collections.Generic;
using Client.Player.Interactions;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.Traits;
using PlatformSystem;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using SYSALIN.Space;
using UI;
using UI.Core;
using UI.HUD;
using UI.MainHUD;
using UI.Matchmaking;
using UI.Popup;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// ui-code-client-root jobs 1 to 26 (and the fabricator and crew panel): each screen opened from
/// its entry with the project's own layout.
/// </summary>
[Collection("Engine")]
public class UiJobsEarlyTests
{
    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    static UIDocument Document(GameObject go, string layout)
    {
        var doc = go.AddComponent<UIDocument>();
        doc.visualTreeAsset = VisualTreeAsset.Load(layout);
        return doc;
    }

    /// <summary>
    /// Job 24, hints: a hint's condition turning true (the local player takes fire) shows its card
    /// with the hint's texts on the HUD and records that it was seen; a click on the card hides it.
    /// </summary>
    [Fact]
    public void AHintsConditionShowsItsCardAndAClickOnTheCardHidesIt()
    {
        Engine.Reset();
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        var fire = ScriptableObject.CreateInstance<DamageType>();
        var condition = new LocalPlayerDamageTaken { DamageType = fire, classifierOwner = ScriptableObject.CreateInstance<ClassifierData>() };
        var hint = ScriptableObject.CreateInstance<Hint>();
        hint.assetGuid = new GUIDUnion(303);
        hint.TriggerCondition = condition;
        hint.ContextInfo = ContextInfo.Create(null, "On fire", "Find an extinguisher");
        hint.ShowDuration = 5f;
        hint.MaxNumberShowsPerPlaysession = 3;

        var hints = new GameObject("Hints");
        hints.SetActive(false);
        var controller = hints.AddComponent<HintsController>();
        controller.DismissHintActionRef = InputActionReference.Create(new InputAction("DismissHint"));
        controller.Hints = new List<Hint> { hint };
        hints.SetActive(true);
        var hud = new GameObject("HintDisplay");
        hud.SetActive(false);
        var display = hud.AddComponent<HintDisplay>();
        display.doc = hud.AddComponent<UIDocument>();
        display.HintTemplate = VisualTreeAsset.Load("src/UI/HUD/HintDisplayVE.uxml");
        hud.SetActive(true);
        Engine.RunFrames(40);

        condition.DamageTaken(fire);

        var card = display.doc.rootVisualElement.Q<HintDisplayVE>();
        Assert.Equal(DisplayStyle.Flex, card.style.display.value);
        Assert.Equal("On fire", card.Q<Label>("header").text);
        Assert.Equal("Find an extinguisher", card.Q<Label>("body").text);
        Assert.Equal(1, hint.TimesSeenThisPlaysession);

        Click(card);

        Assert.Null(controller.shownHint.Hint);
        Assert.Equal(DisplayStyle.None, card.style.display.value);
        Assert.Empty(display.activeVEs);
        LocalPlayer.Instance = null;
    }

    /// <summary>
    /// Job 15, HUD shell: the HUD registers the HUD elements it holds, so switching one off hides
    /// its layout.
    /// </summary>
    [Fact]
    public void TheHudRegistersItsElementsAndSwitchingOneOffHidesIt()
    {
        Engine.Reset();
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        var hudObject = new GameObject("MainHUD");
        hudObject.SetActive(false);
        hudObject.AddComponent<UIDocument>();
        hudObject.AddComponent<MainHUDUI>();
        var reticleObject = new GameObject("Reticle");
        reticleObject.transform.SetParent(hudObject.transform);
        Document(reticleObject, "src/UI/MainHUD/ReticleDisplayHUD.uxml");
        var reticle = reticleObject.AddComponent<ReticleDisplayHUD>();
        hudObject.SetActive(true);
        Engine.RunFrames(2);

        var hud = MainHUDUI.Instance;
        Assert.Same(reticle, hud.HUDElements[EHUDElement.Reticle]);

        hud.ToggleHUDElementActivation(EHUDElement.Reticle, false);

        Assert.Equal(DisplayStyle.None, reticle.container.style.display.value);

        // A destroyed HUD no longer answers a later game load.
        UnityEngine.Object.Destroy(hudObject);
        Engine.RunFrames(1);
        GameSession.OnGameLoaded.Invoke(default);
        LocalPlayer.Instance = null;
    }

    /// <summary>
    /// Job 16, vitals HUD: the player HUD binds to the local player, so a drop of the player's
    /// health shows on its health label.
    /// </summary>
    [Fact]
    public void ThePlayerHudShowsTheLocalPlayersHealth()
    {
        Engine.Reset();
        Routines.RunToEnd(SettingsManager.Instance.Initialize());
        var player = new GameObject("LocalPlayer");
        player.SetActive(false);
        var attributes = player.AddComponent<AttributeManager>();
        attributes.Attributes = new[] { new Attribute("Health", 1f) };
        var health = player.AddComponent<CustomCharacterHealth>();
        player.AddComponent<Photon.Pun.PhotonView>();
        LocalPlayer.Instance = player.AddComponent<LocalPlayer>();
        player.SetActive(true);
        var hudObject = new GameObject("PlayerHUD");
        hudObject.SetActive(false);
        var doc = Document(hudObject, "src/UI/MainHUD/PlayerHUD.uxml");
        var hud = hudObject.AddComponent<PlayerHUD>();
        hudObject.SetActive(true);
        Engine.RunFrames(2);

        health.CharacterAttribute.Value = 0.42f;
        Engine.RunFrames(2);

        Assert.Equal("042%", doc.rootVisualElement.Q<Label>("TXT_HP").text);
        Assert.Same(LocalPlayer.Instance, hud.controller.player);
        LocalPlayer.Instance = null;
    }

    /// <summary>
    /// Job 18, ship status HUD: alloys and biomass the session's supplies gain show on the ship
    /// info block.
    /// </summary>
    [Fact]
    public void TheShipInfoHudShowsTheSessionsAlloysAndBiomass()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("PlayerShip");
        ship.AddComponent<Photon.Pun.PhotonView>();
        ship.AddComponent<PlayerControlledShip>();
        ship.AddComponent<SYSALIN.Ship.Repair.HullDamageController>();
        var session = new GameObject("GameSession");
        session.AddComponent<Photon.Pun.PhotonView>();
        session.AddComponent<GameSessionTracker>()._statistics = new GameSessionStatistics();
        var supplies = session.AddComponent<GameSessionSuppliesManager>();
        var hudParent = new GameObject("HUD");
        var hudObject = new GameObject("ShipInfo");
        hudObject.SetActive(false);
        hudObject.transform.SetParent(hudParent.transform);
        new GameObject("DummyShip").transform.SetParent(hudObject.transform);
        var hud = hudObject.AddComponent<ShipInfoHUD>();
        hud.Doc = Document(hudObject, "src/UI/MainHUD/ShipInfoHUD.uxml");
        hudObject.SetActive(true);

        supplies.ModifyAlloyCount(40, ResourceChangeAlloy.KillEnemy, GUIDUnion.EMPTY);
        supplies.ModifyBiomassCount(6, ResourceChangeBiomass.KillEnemy, GUIDUnion.EMPTY);
        Engine.RunFrames(1);

        var root = hud.Doc.rootVisualElement;
        Assert.Equal("40", root.Q<Label>(ShipInfoHUD.ALLOYS_AMOUNT_NAME).text);
        Assert.Equal("6", root.Q<Label>(ShipInfoHUD.BIOMASS_AMOUNT_NAME).text);
    }

    /// <summary>
    /// Job 5, popups: a popup opened from its layout shows its header and body, and its confirm
    /// button runs the accept callback once and hides it.
    /// </summary>
    [Fact]
    public void APopupFromItsLayoutShowsItsTextsAndConfirmRunsItsCallbackOnce()
    {
        Engine.Reset();
        var root = new GameObject("ui").AddComponent<UIDocument>().rootVisualElement;
        VisualTreeAsset.Load("src/UI/Core/PopUpVE.uxml").CloneTree(root);
        var popup = root.Q<PopUpVE>();
        int confirmed = 0, cancelled = 0;

        popup.ShowPopup("Leave the run?", "Progress is lost.", () => confirmed++, () => cancelled++);

        Assert.Equal("Leave the run?", popup.Q<Label>(PopUpVE.POPUP_HEADER).text);
        Assert.Equal("Progress is lost.", popup.Q<Label>(PopUpVE.POPUP_BODY).text);
        Click(popup.Q<Button>(PopUpVE.POPUP_CONFIRM_BUTTON));
        Click(popup.Q<Button>(PopUpVE.POPUP_CONFIRM_BUTTON));
        Assert.Equal(1, confirmed);
        Assert.Equal(0, cancelled);
        Assert.True(popup.ClassListContains(PopUpVE.POPUP_HIDDEN));
    }

    /// <summary>
    /// Job 5, the link popup: opened with its layout, it shows its texts; its accept button runs the
    /// accept callback once and closes it.
    /// </summary>
    [Fact]
    public void TheLinkPopupShowsItsTextsAndItsAcceptButtonRunsTheCallbackOnce()
    {
        Engine.Reset();
        var host = new GameObject("link-popup");
        host.SetActive(false);
        var popup = host.AddComponent<LinkPopupController>();
        popup.doc = Document(host, "src/UI/Popup/LinkPopupController.uxml");
        host.SetActive(true);
        int accepted = 0, denied = 0;

        popup.Show("Discord", "Join the community?", () => accepted++, () => denied++);

        var root = popup.doc.rootVisualElement;
        Assert.Equal("Discord", root.Q<Label>("header").text);
        Assert.Equal("Join the community?", root.Q<Label>("body").text);
        Click(root.Q<Button>("accept"));
        Click(root.Q<Button>("accept"));
        Assert.Equal(1, accepted);
        Assert.Equal(0, denied);
        Assert.False(host.activeSelf);
    }

    /// <summary>
    /// Job 1, boot: a failed sign-in of a banned client shows the banned panel, and back at the
    /// main menu the client queues again.
    /// </summary>
    [Fact]
    public void AFailedSignInShowsTheBannedPanelAndTheMainMenuQueuesAgain()
    {
        Engine.Reset();
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        var bootstrap = new GameObject("BootstrapManager").AddComponent<BootstrapManager>();
        var queue = new GameObject("QueueController").AddComponent<QueueController>();
        new GameObject("PlatformManager").AddComponent<PlatformManager>();
        new GameObject("InteractableManager").AddComponent<InteractableManager>();
        var bootObject = new GameObject("Boot");
        var document = Document(bootObject, "src/BootSequenceController.uxml");
        bootObject.AddComponent<BootSequenceController>();
        Engine.RunFrames(5);
        queue.IsBanned = true;

        bootstrap.SetAuthenticated(false);
        Assert.True(document.rootVisualElement.Q("BannedPanel").enabledSelf);
        Assert.False(queue.IsInQueue);

        game.ShowMainMenu();

        Assert.True(queue.IsInQueue);
        Assert.True(bootstrap.tryingToJoinQueue);
    }

    /// <summary>
    /// Job 26, HUD notices: a warning raised for half a second shows on the HUD banner with its
    /// text and is gone a second later.
    /// </summary>
    [Fact]
    public void AWarningRaisedForHalfASecondShowsItsTextAndGoes()
    {
        Engine.Reset();
        var ship = new GameObject("PlayerShip");
        ship.AddComponent<Photon.Pun.PhotonView>();
        ship.AddComponent<PlayerControlledShip>();
        var hudObject = new GameObject("Warnings");
        hudObject.SetActive(false);
        var display = hudObject.AddComponent<WarningDisplay>();
        display.ui = Document(hudObject, "src/UI/MainHUD/WarningDisplay.uxml");
        hudObject.SetActive(true);
        Engine.RunFrames(1);
        var banner = display.ui.rootVisualElement.Q<WarningVE>();

        WarningArgs.Raise("HULL BREACH", null, 500);

        Assert.Equal("HULL BREACH", banner.textLabel.text);
        Assert.False(banner.ClassListContains(WarningVE.WARNING_HIDDEN));
        Engine.RunFrames(90);
        Assert.True(banner.ClassListContains(WarningVE.WARNING_HIDDEN));
    }

    /// <summary>
    /// Job 13, localization: a tagged label of a document shows its entry in the selected
    /// language, and again in the new one when the player switches language.
    /// </summary>
    [Fact]
    public void ATaggedLabelFollowsTheSelectedLanguage()
    {
        Engine.Reset();
        var settings = UnityEngine.Localization.Settings.LocalizationSettings.Instance;
        var fr = UnityEngine.Localization.Locale.CreateLocale("fr");
        var de = UnityEngine.Localization.Locale.CreateLocale("de");
        var database = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase;
        database.GetTable("Menu", fr).AddEntry("PLAY", "Jouer");
        database.GetTable("Menu", de).AddEntry("PLAY", "Spielen");
        settings.SetSelectedLocale(fr);
        var go = new GameObject("Menu");
        go.SetActive(false);
        var doc = go.AddComponent<UIDocument>();
        doc.panelSettings = ScriptableObject.CreateInstance<PanelSettings>();
        var label = new Label("%localizationbank(Menu/PLAY)");
        doc.rootVisualElement.Add(label);
        go.AddComponent<UILocalizationProvider>().localizationData = new UnityEngine.Localization.LocalizedStringTable("Menu");
        go.SetActive(true);
        Engine.RunFrames(3);
        Assert.Equal("Jouer", label.text);

        settings.SetSelectedLocale(de);

        Assert.Equal("Spielen", label.text);
        settings.SetSelectedLocale(null);
    }

    /// <summary>
    /// Job 13, tags: a text's tags are replaced when the replace-tags event fires before the
    /// server has sent any post-game results; the historical total then reads 0.
    /// </summary>
    [Fact]
    public void ATextsTagsAreReplacedBeforeAnyPostGameResults()
    {
        Engine.Reset();
        SYSALIN.Client.PostGameManager.Instance.ServerPostGameResults = null;
        var go = new GameObject("Notice");
        var text = go.AddComponent<TMPro.TextMeshProUGUI>();
        text.text = "Games scored: {TOTAL_GAMES_SCORED}";
        go.AddComponent<Code.UI.Localization.LocalizationTagReplacer>();

        Opsive.Shared.Events.EventHandler.ExecuteEvent(go, "Loc__ReplaceTags", "");

        Assert.Equal("Games scored: 0", text.text);
    }

    /// <summary>
    /// Job 3, main menu: the host panel's private toggle makes the hosted game private, and public again.
    /// </summary>
    [Fact]
    public void ThePrivateToggleMakesTheHostedGamePrivate()
    {
        Engine.Reset();
        new GameObject("Game").AddComponent<Client.Game>();
        var menuObject = new GameObject("MainMenu");
        menuObject.SetActive(false);
        var doc = Document(menuObject, "src/MainMenu.uxml");
        var menu = menuObject.AddComponent<MainMenu>();
        menuObject.SetActive(true);
        var matchMaking = new GameObject("MatchMaking").AddComponent<MatchMakingMenu>();
        matchMaking.EntryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>();
        menu.StartAsTitleMenu(matchMaking);
        // The matchmaking screen is set up on the main menu's root, as its OnInitialize sets it up
        // on its own document.
        matchMaking.Setup(doc.rootVisualElement);
        matchMaking.Init();
        Engine.RunFrames(1);
        var toggle = doc.rootVisualElement.Q("host-panel-container").Q<Toggle>("private-game-toggle");

        toggle.value = true;
        Assert.False(matchMaking.HostPublicGame);
        toggle.value = false;
        Assert.True(matchMaking.HostPublicGame);
    }

    /// <summary>
    /// Job 4, browse sessions: a click on the name column's sort button lists the lobby's rooms by
    /// name.
    /// </summary>
    [Fact]
    public void TheNameSortButtonListsTheRoomsByName()
    {
        Engine.Reset();
        new GameObject("Game").AddComponent<Client.Game>();
        var root = VisualTreeAsset.Load("src/UI/Matchmaking/MatchMakingJoinPanel.uxml").CloneTree();
        var panel = new MatchMakingJoinPanel(root) { entryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>() };
        panel.Init();
        var lobbyRooms = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        try
        {
            MatchMaker.matchmakingRooms.Clear();
            foreach (var name in new[] { "zulu", "alpha", "mike" })
            {
                MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = name, Players = 1, MaxPlayers = 4, IsOpen = true });
            }
            panel.UpdateRooms();

            Click(root.Q<SortButtonVE>("name-button"));

            Assert.Equal(new[] { "alpha", "mike", "zulu" }, panel.MatchList.scrollList.SortableData.ConvertAll(room => room.RoomId));
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(lobbyRooms);
        }
    }

    static UI.Ping.PingableItem Pingable(string name, int viewId)
    {
        var collectionObject = new GameObject(name);
        var view = collectionObject.AddComponent<Photon.Pun.PhotonView>();
        view.ViewID = viewId;
        var collection = collectionObject.AddComponent<UI.Ping.PingableItemCollection>();
        collection.photonView = view;
        var item = new GameObject("PingSpot").AddComponent<UI.Ping.PingableItem>();
        item.transform.SetParent(collectionObject.transform);
        item.PingDefinitons.Add(ScriptableObject.CreateInstance<UI.Ping.PingDefinition>());
        collection.items = new List<UI.Ping.PingableItem> { item };
        return item;
    }

    /// <summary>
    /// Job 21, pings: a shared ping times out after its hundred seconds, and clearing all pings
    /// takes down every one still up.
    /// </summary>
    [Fact]
    public void PingsTimeOutAndClearingAllTakesThemDown()
    {
        Engine.Reset();
        var go = new GameObject("Pings");
        go.AddComponent<Photon.Pun.PhotonView>().ViewID = 911;
        var pings = go.AddComponent<UI.Ping.PingComponent>();
        var turret = Pingable("Turret", 912);
        var door = Pingable("Door", 913);
        var hatch = Pingable("Hatch", 914);

        pings.SharePing(turret.PingDefinitons[0], new UI.Ping.PingComponent.PingTargetInfo { Item = turret });
        Engine.RunFrames(60 * 60);
        pings.SharePing(door.PingDefinitons[0], new UI.Ping.PingComponent.PingTargetInfo { Item = door });
        pings.SharePing(hatch.PingDefinitons[0], new UI.Ping.PingComponent.PingTargetInfo { Item = hatch });
        Engine.RunFrames(60 * 41);

        Assert.False(pings.pings.ContainsKey(turret));
        Assert.True(pings.pings.ContainsKey(door));

        UI.Ping.PingComponent.ClearAllActivePings();

        Assert.Empty(pings.pings);
    }

    /// <summary>
    /// Job 9, saves: writes queued to the cloud sync are saved to the player's cloud data on the
    /// next save interval, a later write of a key replacing the earlier one, and a queued delete
    /// clears its key; each write's callback hears the outcome.
    /// </summary>
    [Fact]
    public void QueuedCloudWritesAreSavedOnTheNextIntervalAndADeleteClearsItsKey()
    {
        Engine.Reset();
        PlayFab.PlayFabClientAPI.LoginWithCustomID(new PlayFab.ClientModels.LoginWithCustomIDRequest { CustomId = "cloud-writes", CreateAccount = true }, _ => { }, _ => { });
        Engine.RunFrames(2);
        PlayFab.PlayFabClientAPI.UpdateUserData(new PlayFab.ClientModels.UpdateUserDataRequest { Data = new Dictionary<string, string> { { "Rewards", "[1]" } } }, _ => { }, _ => { });
        Engine.RunFrames(2);
        var controller = new GameObject("CloudSync").AddComponent<CloudSyncController>();
        var outcomes = new List<bool>();

        controller.Write("Loadout", "2", true, outcomes.Add);
        controller.Write("Loadout", "3", true, outcomes.Add);
        controller.QueueDelete("Rewards", outcomes.Add);
        Engine.RunFrames(90);

        Assert.Equal(new[] { true, true }, outcomes);
        var loadout = CloudSyncController.ReadFromCloud("Loadout");
        var keys = CloudSyncController.GetKeys();
        Engine.RunFrames(2);
        Assert.Equal("3", loadout.Result);
        Assert.Equal(new[] { "Loadout" }, keys.Result);
    }

    static LinkPopupController LinkPopup(string name, int version)
    {
        var host = new GameObject(name);
        host.SetActive(false);
        var popup = host.AddComponent<LinkPopupController>();
        popup.doc = Document(host, "src/UI/Popup/LinkPopupController.uxml");
        popup.Version = version;
        host.SetActive(true);
        return popup;
    }

    /// <summary>
    /// Job 1, licence: at the start the licence popup asks for the new licence version; accepting
    /// it records the version and asks for the privacy terms, whose refusal leaves data collection
    /// off and the terms unaccepted.
    /// </summary>
    [Fact]
    public void TheLicenceIsAskedUntilAcceptedThenThePrivacyTerms()
    {
        Engine.Reset();
        var profile = new SYSALIN.Cloud.CloudLocalProfile();
        profile.Profile = new SYSALIN.Profile.PlayerProfileData { EULAVersionAccepted = 1 };
        SYSALIN.Profile.PlayerProfile.instance = profile;
        var go = new GameObject("Licensing");
        go.SetActive(false);
        var handler = go.AddComponent<LicensingHandler>();
        handler.EULA = LinkPopup("EULA", 2);
        handler.GDPR = LinkPopup("GDPR", 1);
        handler.EULAContext = ScriptableObject.CreateInstance<LinkContext>();
        handler.EULAContext.HeaderText = "Licence v2";
        handler.GDPRContext = ScriptableObject.CreateInstance<LinkContext>();
        handler.GDPRContext.HeaderText = "Privacy";
        go.SetActive(true);
        try
        {
            Engine.RunFrames(2);
            Assert.Equal("Licence v2", handler.EULA.header.text);
            Assert.Equal("", handler.GDPR.header.text ?? "");

            Click(handler.EULA.doc.rootVisualElement.Q<Button>("accept"));

            Assert.Equal(2, profile.Profile.EULAVersionAccepted);
            Assert.False(handler.EULA.gameObject.activeSelf);
            Assert.Equal("Privacy", handler.GDPR.header.text);

            Click(handler.GDPR.doc.rootVisualElement.Q<Button>("deny"));

            Assert.Equal(0, profile.Profile.GDPRVersionAccepted);
            Assert.False(AnalyticsManager.Instance.AllowDataCollection);
            Assert.False(handler.ProbeLicenseState());
        }
        finally
        {
            SYSALIN.Profile.PlayerProfile.instance = null;
        }
    }

    /// <summary>
    /// Jetpack HUD element: once attached to a panel it finds its dash bar, so a dash percent
    /// sets the bar's width.
    /// </summary>
    [Fact]
    public void AnAttachedJetpackElementSizesItsDashBar()
    {
        Engine.Reset();
        var doc = new GameObject("Jetpack").AddComponent<UIDocument>();
        var jetpack = new JetpackVE();
        var bar = new VisualElement { name = JetpackVE.DASH_BAR };
        jetpack.Add(bar);
        doc.rootVisualElement.Add(jetpack);

        jetpack.DashPercent.Value = 0.35f;

        Assert.Equal(35f, bar.style.width.value.value);
    }

    /// <summary>
    /// Crew role: a perk sent with its numeric catalog id gives the role of that perk's module.
    /// </summary>
    [Fact]
    public void APerkSentByItsCatalogNumberGivesItsModulesRole()
    {
        var perks = SYSALIN.Client.PlayerData.PlayerProgressManager.instance.PerkModules;
        perks[new GUIDUnion(4242L)] = SYSALIN.Ship.Modules.EModuleType.DAMAGE;
        try
        {
            Assert.Equal(EPlayerRole.DAMAGE, PlayerDataHelper.GetPlayerRole("{\"catalogItemID\":4242,\"level\":1}"));
        }
        finally
        {
            perks.Remove(new GUIDUnion(4242L));
        }
    }
}
