using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The uGUI, EventSystems and TextMeshPro stand-ins: components keep their values and raise their events.</summary>
[Collection("Engine")]
public class UGuiStandInTests
{
    public UGuiStandInTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void ButtonClickThroughTheEventSystemInvokesOnClickWhileInteractable()
    {
        var events = new GameObject("EventSystem").AddComponent<EventSystem>();
        var go = new GameObject("Ok", typeof(RectTransform), typeof(Image), typeof(Button));
        var button = go.GetComponent<Button>();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        var data = new PointerEventData(events) { button = PointerEventData.InputButton.Left };

        Assert.True(ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler));
        button.interactable = false;
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);

        Assert.Equal(1, clicks);
        Assert.Same(events, EventSystem.current);
        Assert.IsType<RectTransform>(go.transform);
    }

    [Fact]
    public void TogglesInAGroupKeepOneOnAndSlidersClamp()
    {
        var group = new GameObject("Group").AddComponent<ToggleGroup>();
        var a = new GameObject("A").AddComponent<Toggle>();
        var b = new GameObject("B").AddComponent<Toggle>();
        a.group = group;
        b.group = group;
        int changes = 0;
        a.onValueChanged.AddListener(on => changes++);

        a.isOn = true;
        b.isOn = true;
        Assert.False(a.isOn);
        Assert.Equal(2, changes);

        var slider = new GameObject("Volume").AddComponent<Slider>();
        slider.maxValue = 10f;
        slider.value = 25f;
        Assert.Equal(10f, slider.value);
        Assert.Equal(1f, slider.normalizedValue);
    }

    [Fact]
    public void TextMeshProKeepsTextAndFindsItsLinks()
    {
        var text = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        text.SetText("Hull {0:1}%", 42.26f);
        Assert.Equal("Hull 42.3%", text.text);

        text.text = "See <link=\"codex\">the codex</link>.";
        Assert.Equal("codex", text.textInfo.linkInfo[0].GetLinkID());
        Assert.Equal("See the codex.", text.GetParsedText());
    }
}
