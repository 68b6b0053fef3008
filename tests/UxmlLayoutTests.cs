using Gameplay.Chat;
using ResourceAssets;
using SYSALIN.Game.Missions;
using SYSALIN.Profile;
using UI.Popup;
using UI.Settings;
using UI.Chat;
using UnityEngine;
using UnityEngine.UIElements;
using System.Linq;
using Xunit;

/// <summary>
/// Screens opened from their entries with the project's own layouts (src/**/*.uxml), as the engine imports them
/// where a scene sets a UIDocument's or a field's VisualTreeAsset.
/// </summary>
[Collection("Engine")]
public class UxmlLayoutTests
{
    /// <summary>
    /// ui-code-client-root job 14 / gameplay job 37, text chat: a log sent to the chat is shown in its log view as a
    /// row of the log layout, with the sender's name and the message, and the chat starts closed.
    /// </summary>
    [Fact]
    public void ALogSentToTheChatIsShownInItsLogView()
    {
        Engine.Reset();
        var go = new GameObject("TextChat");
        go.SetActive(false);
        var chat = go.AddComponent<TextChat>();
        chat.Doc = go.AddComponent<UIDocument>();
        chat.Doc.visualTreeAsset = VisualTreeAsset.Load("src/Gameplay/Chat/TextChat.uxml");
        chat.LogPrefab = VisualTreeAsset.Load("src/UI/Chat/ChatLog.uxml");
        go.SetActive(true);
        Engine.RunFrames(1);

        var root = chat.Doc.rootVisualElement;
        Assert.Equal(DisplayStyle.None, root.Q("input-container").style.display.value);

        TextChat.SendLog(new Gameplay.Chat.Log("ann", "hold the bridge"));

        var row = Assert.Single(root.Q<ScrollView>("log-view").Query<ChatLogVE>().ToList());
        Assert.Equal("ann", row.Q<Label>("playername").text);
        Assert.Equal("hold the bridge", row.Q<Label>("label").text);
    }

    /// <summary>
    /// ui-code-client-root job 10, settings screen: opened with its layout, the panel builds its five tabs into the
    /// ribbon and the layout's container; an edit applied with the Apply button is written to the settings file.
    /// </summary>
    [Fact]
    public void TheSettingsScreenOpensWithItsTabsAndApplySavesAnEdit()
    {
        Engine.Reset();
        Routines.RunToEnd(SettingsManager.Instance.Initialize());
        Resources.Register("Templates/UI_Settings_Tabs", VisualTreeAsset.Load("src/UI/Settings/Resources/Templates/UI_Settings_Tabs.uxml"));
        var go = new GameObject("Settings");
        go.SetActive(false);
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/UI/Settings/SettingsUIPanel.uxml");
        var panel = go.AddComponent<SettingsUIPanel>();
        panel.leavePopup = new GameObject("ApplyPopup").AddComponent<ApplyPopup>();
        panel.TooltipsList = ScriptableObject.CreateInstance<SettingsTooltipsList>();
        panel.TooltipsList.TooltipsList = new System.Collections.Generic.List<SettingsTooltipsList.SettingTooltip>();
        go.SetActive(true);

        var root = go.GetComponent<UIDocument>().rootVisualElement;
        Assert.Equal(5, panel._tabs.tabs.Count);
        Assert.Equal(5, root.Q(null, SettingsTabs.LAYOUT_CONTAINER).childCount);

        GameSettings.get.Audio.MusicVolumeSetting.Power = 0.25f;
        Click(root.Q<Button>("buttonApply"));
        Engine.RunFrames(2);

        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]);
        Assert.Equal(0.25f, saved.MusicVolume, 4);
    }

    /// <summary>
    /// ui-code-client-root job 30, achievements screen: started with its layout, the screen lists one entry of the
    /// entry layout per visible achievement of the container, with its progress and state, and counts the claimable
    /// ones; a hidden achievement gets no entry.
    /// </summary>
    [Fact]
    public void TheAchievementsScreenListsTheVisibleAchievementsWithTheirProgress()
    {
        Engine.Reset();
        var profile = PlayerProfile.instance;
        var container = AchievementContainer.Instance;
        PlayerProfile.instance = new SYSALIN.Cloud.CloudLocalProfile { Achievements = new PlayerAchievements(new System.Collections.Generic.List<GUIDUnion> { GUIDUnion.Parse("ACH-DASHER") }) };
        AchievementContainer.Instance = ScriptableObject.CreateInstance<AchievementContainer>();
        try
        {
            foreach (var (id, visibility, dashes) in new[] { ("ACH-FIRST-JUMP", Achievement.AchievementVisibility.Visible, 3), ("ACH-SECRET", Achievement.AchievementVisibility.Secret, 0), ("ACH-DASHER", Achievement.AchievementVisibility.Visible, 4) })
            {
                var achievement = ScriptableObject.CreateInstance<Achievement>();
                achievement.name = id;
                achievement.Visibility = visibility;
                achievement.RequiredForCompletion = 4;
                achievement.LocalMetric = new PlayerMetricUseJetpackDashLocal();
                achievement.LocalMetric.Activate(dashes);
                Assert.True(AchievementContainer.Instance.TryRegisterAsset(achievement));
            }
            var go = new GameObject("Achievements");
            go.SetActive(false);
            var screen = go.AddComponent<AchievementsUIController>();
            screen.Doc = go.AddComponent<UIDocument>();
            screen.Doc.visualTreeAsset = VisualTreeAsset.Load("src/AchievementsUIController.uxml");
            screen.template = VisualTreeAsset.Load("src/AchievementEntry.uxml");
            screen.AssetContainer = AchievementContainer.Instance;
            go.SetActive(true);
            Engine.RunFrames(2);

            var entries = screen.Doc.rootVisualElement.Q("Root").Children().ToList();
            Assert.Equal(new[] { "3 / 4", "4 / 4" }, entries.Select(e => e.Q<Label>("Progress").text));
            Assert.Equal(new[] { TaskVisualState.Uncompleted, TaskVisualState.Completed }, entries.Select(e => (TaskVisualState)e.Q<StateVE>(className: CareerEntryBase.ACHIEVEMENT_STATE).StateIndex));
            Assert.Equal("1/2", screen.Doc.rootVisualElement.Q<Label>("EntryCount").text);
        }
        finally
        {
            PlayerProfile.instance = profile;
            AchievementContainer.Instance = container;
        }
    }

    /// <summary>
    /// ui-code-client-root job 25, mission tracker: a mission started is listed in the HUD's mission list from the
    /// mission layout, under its name, with one entry per behaviour cloned from the main or the optional objective
    /// layout.
    /// </summary>
    [Fact]
    public void AStartedMissionIsListedWithAnEntryPerBehaviour()
    {
        Engine.Reset();
        new GameObject("Missions").AddComponent<Mission_Singleton>().missionActiveSprite = new GameObject("MissionActive").AddComponent<SpriteRenderer>();
        var hud = new GameObject("MissionsHUD");
        hud.SetActive(false);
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
        data.missionTextDefaultable = new DefaultableLocalizedString("Salvage run", null);
        data.MissionBehaviours = new System.Collections.Generic.List<MissionBehaviour> { new OpenDoor(), new OpenDoor { IsOptional = true } };
        data.MissionBehaviours[1].params_.name = "OpenSecondDoor";
        var mission = new Mission(data);
        try
        {
            mission.StartMission();

            var listed = Assert.Single(hud.GetComponent<UIDocument>().rootVisualElement.Q("missions-list").Children());
            Assert.Equal("SALVAGE RUN", listed.Q<Label>(className: "mission-name__label").text);
            var body = listed.Q(className: "mission-container");
            Assert.Equal(new[] { "OpenDoor", "OpenSecondDoor" }, body.Children().OfType<StateVE>().Select(e => e.name));
            Assert.Same(body.Q<StateVE>("OpenDoor"), tracker.missionViews[mission].missionDisplay.missionBehs[data.MissionBehaviours[0]]);
        }
        finally
        {
            LocalClientObjectiveController.Instance.ActiveMissions.Remove(mission);
        }
    }

    /// <summary>
    /// ui-code-client-root job 14, voice panel: a crewmate whose voice id arrives in their player properties gets an
    /// entry of the speaker layout in the panel's player list, with their name; their speech lights the entry up.
    /// </summary>
    [Fact]
    public void ACrewmateWithAVoiceIdIsListedInTheVoicePanelAndLightsUpWhenSpeaking()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("PlatformManager").AddComponent<PlatformSystem.PlatformManager>();
        var go = new GameObject("VoipPanel");
        go.SetActive(false);
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/VoipPanelController.uxml");
        var panel = go.AddComponent<VoipPanelController>();
        panel.SpeakingPlayerTemplate = VisualTreeAsset.Load("src/VoipSpeakingPlayer.uxml");
        go.SetActive(true);
        Engine.RunFrames(1);

        var player = Photon.Pun.PhotonNetwork.LocalPlayer;
        player.NickName = "ann";
        player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { SYSALIN.Utils.ClientNetwork.PlayFabProperty, "PF-ANN" } });
        new GameObject("Voip").AddComponent<VoipBoostrap>();
        Engine.RunFrames(1);
        panel.OnPlayerPropertiesUpdate(player, new ExitGames.Client.Photon.Hashtable { { PlayerProperties.VoipID, player.CustomProperties[PlayerProperties.VoipID] } });
        Engine.RunFrames(1);

        var entry = Assert.Single(go.GetComponent<UIDocument>().rootVisualElement.Q("PlayerList").Children());
        Assert.Equal("ann", entry.Q<Label>("SpeakingPlayerLabel").text);
        panel.SpeechDetected(player, true);
        Assert.True(entry.Q("SpeakingPlayerIcon").ClassListContains(SpeakingPlayerLabel.SpeakingClass));
        // A later update of another property keeps the crewmate listed.
        panel.OnPlayerPropertiesUpdate(player, new ExitGames.Client.Photon.Hashtable { { SYSALIN.Utils.ClientNetwork.PlayFabProperty, "PF-ANN" } });
        Assert.Same(entry, Assert.Single(go.GetComponent<UIDocument>().rootVisualElement.Q("PlayerList").Children()));
    }

    /// <summary>
    /// ui-code-client-root job 15, HUD shell: a HUD element switched off hides its layout in its document, and
    /// switched on shows it again (the reticle HUD, whose container is its document's root).
    /// </summary>
    [Fact]
    public void AHudElementSwitchedOffHidesItsLayout()
    {
        Engine.Reset();
        var hud = new GameObject("ReticleHUD");
        var document = hud.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/MainHUD/ReticleDisplayHUD.uxml");
        var reticles = hud.AddComponent<UI.MainHUD.ReticleDisplayHUD>();
        Engine.RunFrames(1);

        reticles.SetActive(false);
        Assert.Equal(DisplayStyle.None, document.rootVisualElement.style.display.value);
        reticles.SetActive(true);
        Assert.Equal(DisplayStyle.Flex, document.rootVisualElement.style.display.value);
    }

    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }
}
