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
        new GameObject("ResourceManager").AddComponent<ResourceManager>();
        var voice = new VivoxAdapter();
        var sent = new List<string>();
        voice.OnMessageReceived += (sender, text) => sent.Add(text);
        VoipService.SetService(voice);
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
}
