using System.Collections.Generic;
using Gameplay.Chat;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Jobs whose files came in with wave 15: text chat (gameplay job 37), the player's vitals and
/// jetpack HUD (ui-code-client-root job 16) and context info, prompts and reticle (23).
/// </summary>
[Collection("Engine")]
public class JobsWave15HudTests
{
    /// <summary>
    /// Gameplay job 37, text chat: opening the chat enables typing, and a message submitted goes
    /// out trimmed on the voice service's text channel; a blank one is not sent.
    /// </summary>
    [Fact]
    public void AnOpenedChatSendsTheTrimmedMessageOnTheVoiceTextChannel()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var voice = new VivoxAdapter();
        var sent = new List<string>();
        voice.OnMessageReceived += (sender, text) => sent.Add(text);
        VoipService.SetService(voice);
        // The game's input settings hold the chat's action map.
        Settings.InputSettings.ActionMaps.Chat = ScriptableObject.CreateInstance<SYSALIN.Input.InputActionReferences>();
        try
        {
            var go = new GameObject("TextChat");
            go.AddComponent<UIDocument>();
            var chat = go.AddComponent<TextChat>();

            chat.OpenChat(default);
            Engine.RunFrames(1);
            Assert.True(chat.TextingEnabled);

            chat.OnGamepadInputSubmitted("  hello crew  ");
            chat.OnGamepadInputSubmitted("   ");

            Assert.Equal(new[] { "hello crew" }, sent);
        }
        finally
        {
            VoipService.Instance = null;
            Settings.InputSettings.ActionMaps.Chat = null;
        }
    }
}
