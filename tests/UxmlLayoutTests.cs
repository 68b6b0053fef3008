using Gameplay.Chat;
using UI.Chat;
using UnityEngine;
using UnityEngine.UIElements;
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
}
