using Gameplay.Chat;
using UI.Popup;
using UI.Settings;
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

        panel.Initialize();

        var root = go.GetComponent<UIDocument>().rootVisualElement;
        Assert.Equal(5, panel._tabs.tabs.Count);
        Assert.Equal(5, root.Q(null, SettingsTabs.LAYOUT_CONTAINER).childCount);

        GameSettings.get.Audio.MusicVolumeSetting.Power = 0.25f;
        Click(root.Q<Button>("buttonApply"));
        Engine.RunFrames(2);

        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsModel>(PlatformServices.SavedFiles[SettingsManager.FILENAME]);
        Assert.Equal(0.25f, saved.MusicVolume, 4);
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
