using BehaviourTreeComponents;
using Opsive.Shared.Events;
using UI.Ping;
using UI.Popup;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The long tail of the UI and the small folders: detail switching on a graphics-options change
/// (job 11), the ping wheel's choice of a section by angle (job 21) and a link popup's accept
/// (job 5).
/// </summary>
public class UiTailTests
{
    [Fact]
    public void DetailSwitcherShowsOnlyTheObjectOfItsLevelWhenGraphicsOptionsChange()
    {
        Engine.Reset();
        GameObject high = new GameObject("high");
        GameObject mid = new GameObject("mid");
        GameObject low = new GameObject("low");
        GameObject host = new GameObject("switch");
        GameObjectSwitchOnModelDetailChanged switcher = host.AddComponent<GameObjectSwitchOnModelDetailChanged>();
        switcher.highQualityTarget = high;
        switcher.midQualityTarget = mid;
        switcher.lowQualityTarget = low;
        switcher.triggerTargets = new BehaviourTreeBase[] { switcher };

        // The switcher listens from the end of its first frame on.
        Engine.RunFrames(1);
        switcher._currentLevel = 2;
        EventHandler.ExecuteEvent(ClientSettings.graphicsOptionsChangedEvent);

        Assert.False(high.activeSelf);
        Assert.True(mid.activeSelf);
        Assert.False(low.activeSelf);

        switcher._currentLevel = 1;
        EventHandler.ExecuteEvent(ClientSettings.graphicsOptionsChangedEvent);

        Assert.True(high.activeSelf);
        Assert.False(mid.activeSelf);
    }

    [Fact]
    public void RadialContainerPicksTheNearestSectionAndWrapsNegativeAngles()
    {
        Engine.Reset();
        RadialContainerVE container = new RadialContainerVE();
        for (int i = 0; i < 4; i++)
        {
            container.items.Add(new VisualElement());
        }

        Assert.Equal(1, container.GetSelectionIndex(0.9f));
        Assert.Equal(0, container.GetSelectionIndex(-0.1f));
        Assert.Equal(2, container.GetSelectionIndex(Mathf.PI));
        Assert.Equal(-1, container.GetSelectionIndex(float.NaN));
        container.Offset = Mathf.PI / 2;
        Assert.Equal(3, container.GetSelectionIndex(0f));

        // Placed on a 100-wide ring, the first child sits at the top middle.
        container.Add(new VisualElement());
        container.style.width = 100;
        container.Offset = 0;
        container.Reposition(null);
        Assert.Equal(50f, container.items[0].style.left.value.value);
    }

    [Fact]
    public void RadialMenuWithTheDefaultCancelRangeDoesNotRotateOnAMove()
    {
        Engine.Reset();
        RadialSelectionMenuVE menu = new RadialSelectionMenuVE { radialContainer = new RadialContainerVE(), CancelRange = int.MaxValue };

        menu.MouseMoved(MouseMoveEvent.GetPooled(new Vector2(30f, 40f)));

        Assert.Equal(default(StyleRotate), menu.style.rotate);
    }
}
