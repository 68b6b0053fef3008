using System.Collections.Generic;
using Gameplay.Chat;
using UI.Chat;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Jobs whose earlier owners ran out of time: text chat (gameplay 37), map alignment and terminal
/// screens (gameplay 38), the radial wheel (gameplay 39) and the reward panel (sysalin-core 15).
/// </summary>
[Collection("Engine")]
public class LateJobsTests
{
    /// <summary>
    /// Gameplay job 37, text chat: the Open action opens the chat, Enter sends the typed text
    /// trimmed on the voice text channel, and the message the channel hands back shows in the log.
    /// </summary>
    [Fact]
    public void TheOpenActionOpensTheChatAndEnterSendsTheMessageBackIntoTheLog()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var voip = new GameObject("Voip").AddComponent<VoipBoostrap>();
        Engine.RunFrames(1);
        var sent = new List<string>();
        voip.adapter.OnMessageReceived += (sender, text) => sent.Add(text);
        var open = new InputAction("Open", InputActionType.Button, "<Keyboard>/t");
        var enter = new InputAction("Enter", InputActionType.Button, "<Keyboard>/enter");
        open.Enable();
        enter.Enable();
        var chatMap = ScriptableObject.CreateInstance<SYSALIN.Input.InputActionReferences>();
        chatMap.Open = InputActionReference.Create(open);
        chatMap.Enter = InputActionReference.Create(enter);
        Settings.InputSettings.ActionMaps.Chat = chatMap;
        try
        {
            var go = new GameObject("TextChat");
            go.SetActive(false);
            var chat = go.AddComponent<TextChat>();
            chat.Doc = go.AddComponent<UIDocument>();
            chat.Doc.visualTreeAsset = VisualTreeAsset.Load("src/Gameplay/Chat/TextChat.uxml");
            chat.LogPrefab = VisualTreeAsset.Load("src/UI/Chat/ChatLog.uxml");
            go.SetActive(true);
            Engine.RunFrames(1);

            open.Press();
            open.Release();
            Engine.RunFrames(1);
            Assert.True(chat.TextingEnabled);

            // Enter with the chat not yet focused arms Open again, which focuses the text entry.
            enter.Press();
            enter.Release();
            open.Press();
            open.Release();
            Engine.RunFrames(1);
            var root = chat.Doc.rootVisualElement;
            root.Q("input-container").Q<TextField>().value = "  hello crew  ";
            enter.Press();
            enter.Release();

            Assert.Equal(new[] { "hello crew" }, sent);
            var row = Assert.Single(root.Q<ScrollView>("log-view").Query<ChatLogVE>().ToList());
            Assert.Equal("hello crew", row.Q<Label>("label").text);
        }
        finally
        {
            VoipService.Instance = null;
            Settings.InputSettings.ActionMaps.Chat = null;
        }
    }

    /// <summary>
    /// Gameplay job 38, galaxy map console: aligning turns the map against the local player's
    /// heading, whatever its earlier rotation.
    /// </summary>
    [Fact]
    public void TheGalaxyMapTurnsAgainstTheLocalPlayersHeading()
    {
        Engine.Reset();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        SYSALIN.Game.Player.LocalPlayer.Instance = player;
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        var map = new GameObject("GalaxyMap").AddComponent<Gameplay.GalaxyMap.AlignRotationToLocalPlayer>();
        map.transform.rotation = Quaternion.Euler(0, 30, 0);
        Engine.RunFrames(1);

        map.AlignToLocalPlayer();

        Assert.Equal(270f, map.transform.eulerAngles.y, 2);
    }

    /// <summary>
    /// Gameplay job 39, radial wheel: a press held past the tap time opens the emote wheel; the
    /// pointer turned to an emote and the release close it and express that emote.
    /// </summary>
    [Fact]
    public void AHeldWheelPressOpensTheWheelAndTheReleaseExpressesThePointedEmote()
    {
        Engine.Reset();
        var weapons = new GameObject("Weapons");
        weapons.SetActive(false);
        var controller = weapons.AddComponent<Gameplay.WeaponController>();
        controller.fireAction = InputActionReference.Create(new InputAction("Fire"));
        controller.reloadAction = InputActionReference.Create(new InputAction("Reload"));
        controller.inspectAction = InputActionReference.Create(new InputAction("Inspect"));
        controller.lightAction = InputActionReference.Create(new InputAction("Light"));
        controller.aimAction = InputActionReference.Create(new InputAction("Aim"));
        weapons.SetActive(true);
        var wave = ScriptableObject.CreateInstance<Emote>();
        wave.name = "Wave";
        DSVariableProvider.Save("PlayerEmoteSelections", new DSList { Items = { wave } });

        var character = new GameObject("Character");
        character.SetActive(false);
        var wheelObject = new GameObject("EmoteWheel");
        wheelObject.transform.SetParent(character.transform);
        var wheel = wheelObject.AddComponent<EmoteWheel>();
        wheel.doc = wheelObject.AddComponent<UIDocument>();
        wheel.doc.rootVisualElement.styleSheets.Add(ScriptableObject.CreateInstance<StyleSheet>());
        wheel.Prefab = VisualTreeAsset.Load("src/EmoteWheel.uxml");
        wheel.uiAudio = wheelObject.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var locomotion = character.AddComponent<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>();
        var emote = locomotion.AddAbility<ExpressEmote>();
        var ability = locomotion.AddAbility<EmoteWheelAbility>();
        ability.emote = emote;
        // The emote ability's references on the player prefab: its voice and the player's emoters.
        emote.voicePlayer = character.AddComponent<EmoteVoicePlayer>();
        emote.voicePlayer.voiceSource = character.AddComponent<AudioSource>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        emote.localPlayer = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        emote.localPlayer.faceEmoter = playerObject.AddComponent<SYSALIN.Game.Player.Emoter>();
        emote.localPlayer.bodyEmoter = playerObject.AddComponent<SYSALIN.Game.Player.Emoter>();
        ability.ShortClickTime = 0.2f;
        var wheelAction = new InputAction("EmoteWheel", InputActionType.Button, "<Keyboard>/b");
        wheelAction.Enable();
        ability.wheelAction = InputActionReference.Create(wheelAction);
        character.SetActive(true);
        Engine.RunFrames(2);

        // The character's input starts the ability on the button's press; the wheel action then
        // measures the hold.
        locomotion.TryStartAbility(ability);
        wheelAction.Press();
        Engine.RunFrames(20);
        Assert.Equal(DisplayStyle.Flex, wheel.doc.rootVisualElement.style.display.value);

        using (var move = MouseMoveEvent.GetPooled(new Vector2(0, -100)))
        {
            wheel.radialMenu.radialMenu.SendEvent(move);
        }
        wheelAction.Release();

        Assert.Equal(DisplayStyle.None, wheel.doc.rootVisualElement.style.display.value);
        Assert.Same(wave, emote.emote);
        Assert.True(emote.IsActive);
    }

    /// <summary>
    /// Gameplay job 38, terminal screen: unpowered, its clicker is off and the offline overlay
    /// shows; powered, a click on the clicker fades the panel in and tells its listeners.
    /// </summary>
    [Fact]
    public void APoweredTerminalOpensItsPanelOnAClickAndAnUnpoweredOneShowsOffline()
    {
        Engine.Reset();
        var terminalObject = new GameObject("Terminal");
        terminalObject.SetActive(false);
        var panel = new GameObject("Panel");
        panel.transform.SetParent(terminalObject.transform);
        var document = panel.AddComponent<UIDocument>();
        document.rootVisualElement.style.display = DisplayStyle.None;
        terminalObject.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var drain = terminalObject.AddComponent<Gameplay.Power.PowerDrain>();
        drain.powerUse = 1;
        var screen = terminalObject.AddComponent<Gameplay.Terminals.TerminalScreen>();
        screen.virtualCamera = terminalObject.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        screen.interactClicker = terminalObject.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        screen.offlineOverlay = new GameObject("Offline");
        // The prefab wires the clicker's press to the screen.
        screen.interactClicker.buttonPressed.AddListener(screen.OnInteractClicked);
        var shown = new List<bool>();
        screen.OnPanelActivationChanged += shown.Add;
        terminalObject.SetActive(true);
        Engine.RunFrames(1);

        Assert.False(screen.interactClicker.IsInteractive);
        Assert.True(screen.offlineOverlay.activeSelf);

        drain.IsOn.SetBoolState(true);
        Assert.True(screen.interactClicker.IsInteractive);
        Assert.False(screen.offlineOverlay.activeSelf);

        screen.interactClicker.StartClick();
        Engine.RunFrames(60);

        Assert.Equal(new[] { true }, shown);
        Assert.Equal(DisplayStyle.Flex, document.rootVisualElement.style.display.value);
        Assert.Equal(1f, document.rootVisualElement.style.opacity.value, 2);
    }

    /// <summary>
    /// Gameplay job 37, text chat: a chat disabled and enabled again still shows the global log
    /// events sent afterwards.
    /// </summary>
    [Fact]
    public void AChatEnabledAgainStillShowsGlobalLogEvents()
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

        chat.enabled = false;
        chat.enabled = true;
        SYSALIN.Ship.LogEvents.LogEvent.Send(new SYSALIN.Ship.LogEvents.LogEvent { Message = "hull breach" });

        var row = Assert.Single(chat.Doc.rootVisualElement.Q<ScrollView>("log-view").Query<ChatLogVE>().ToList());
        Assert.Equal("hull breach", row.Q<Label>("label").text);
    }
}
