using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>The UI Toolkit stand-in: the element tree, queries, event dispatch, panels, value controls and the scheduler.</summary>
[Collection("Engine")]
public class UIToolkitStandInTests
{
    public UIToolkitStandInTests()
    {
        Engine.Reset();
    }

    private static VisualElement AttachedRoot()
    {
        var doc = new GameObject("HUD").AddComponent<UIDocument>();
        return doc.rootVisualElement;
    }

    [Fact]
    public void TreeKeepsOrderParentsAndIndices()
    {
        var root = new VisualElement { name = "root" };
        var a = new VisualElement { name = "a" };
        var b = new Label("b") { name = "b" };
        var c = new VisualElement { name = "c" };
        root.Add(a);
        root.Add(b);
        root.Insert(0, c);

        Assert.Equal(new[] { c, a, b }, root.Children().ToArray());
        Assert.Same(root, b.parent);
        Assert.Equal(2, root.IndexOf(b));

        c.BringToFront();
        Assert.Same(c, root[2]);
        a.RemoveFromHierarchy();
        Assert.Null(a.parent);
        Assert.Equal(2, root.childCount);

        b.Add(a);
        Assert.True(root.Contains(a));
        Assert.Same(root, a.FindCommonAncestor(c));
    }

    [Fact]
    public void QueryFindsByTypeNameAndClass()
    {
        var root = new VisualElement();
        var row = new VisualElement { name = "row" };
        var first = new Label("one") { name = "title" };
        var second = new Label("two");
        second.AddToClassList("warning");
        row.Add(first);
        row.Add(second);
        root.Add(row);

        Assert.Same(first, root.Q<Label>("title"));
        Assert.Same(second, root.Q<Label>(className: "warning"));
        Assert.Same(row, root.Q("row"));
        Assert.Null(root.Q<Button>());
        Assert.Equal(2, root.Query<Label>().ToList().Count);
        Assert.Equal(new[] { "two" }, root.Query<Label>().Where(l => l.ClassListContains("warning")).ToList().Select(l => l.text));

        second.ToggleInClassList("warning");
        Assert.False(second.ClassListContains("warning"));
        second.EnableInClassList("ok", true);
        Assert.Equal(new[] { "unity-text-element", "unity-label", "ok" }, second.GetClasses().ToArray());
    }

    [Fact]
    public void EventsTrickleDownThenBubbleUpAndStop()
    {
        var root = new VisualElement();
        var parent = new VisualElement();
        var child = new Button();
        root.Add(parent);
        parent.Add(child);
        var order = new List<string>();
        root.RegisterCallback<ClickEvent>(e => order.Add("root-down"), TrickleDown.TrickleDown);
        root.RegisterCallback<ClickEvent>(e => order.Add("root-up"));
        parent.RegisterCallback<ClickEvent, string>((e, tag) => order.Add(tag), "parent-up");
        child.RegisterCallback<ClickEvent>(e =>
        {
            order.Add("child");
            Assert.Same(child, e.target);
        });

        using (var e = ClickEvent.GetPooled())
        {
            child.SendEvent(e);
        }
        Assert.Equal(new[] { "root-down", "child", "parent-up", "root-up" }, order);

        order.Clear();
        EventCallback<ClickEvent> stopper = e => e.StopPropagation();
        parent.RegisterCallback(stopper);
        child.SendEvent(ClickEvent.GetPooled());
        Assert.DoesNotContain("root-up", order);

        order.Clear();
        parent.UnregisterCallback(stopper);
        child.SendEvent(ClickEvent.GetPooled());
        Assert.Contains("root-up", order);
    }

    [Fact]
    public void ButtonClickedFiresOnClickOnlyWhileEnabled()
    {
        int clicks = 0;
        var button = new Button(() => clicks++);
        button.clicked += () => clicks += 10;

        button.SendEvent(ClickEvent.GetPooled());
        Assert.Equal(11, clicks);

        button.SetEnabled(false);
        button.SendEvent(ClickEvent.GetPooled());
        Assert.Equal(11, clicks);
        Assert.True(button.ClassListContains("unity-disabled"));
    }

    [Fact]
    public void PanelAttachAndDetachReachTheWholeSubtree()
    {
        var root = AttachedRoot();
        var panel = new VisualElement();
        var inner = new Label();
        panel.Add(inner);
        IPanel attachedTo = null;
        int detached = 0;
        inner.RegisterCallback<AttachToPanelEvent>(e => attachedTo = e.destinationPanel);
        inner.RegisterCallback<DetachFromPanelEvent>(e => detached++);

        root.Add(panel);
        Assert.NotNull(attachedTo);
        Assert.Same(attachedTo, inner.panel);
        Assert.Same(root.panel.visualTree, root.parent);

        int geometry = 0;
        inner.RegisterCallback<GeometryChangedEvent>(e => geometry++);
        Engine.RunFrames(2);
        Assert.Equal(1, geometry);
        root.Add(new VisualElement());
        panel.Add(new Label());
        var late = new Label();
        late.RegisterCallback<GeometryChangedEvent>(e => geometry++);
        panel.Add(late);
        Engine.RunFrames(2);
        Assert.Equal(2, geometry);

        panel.RemoveFromHierarchy();
        Assert.Equal(1, detached);
        Assert.Null(inner.panel);
    }

    [Fact]
    public void ValueControlsSendChangeEventsInAPanel()
    {
        var root = AttachedRoot();
        var toggle = new Toggle("Sound");
        var slider = new Slider(0f, 10f);
        root.Add(toggle);
        root.Add(slider);
        var seen = new List<(bool, bool)>();
        toggle.RegisterValueChangedCallback(e => seen.Add((e.previousValue, e.newValue)));

        toggle.value = true;
        toggle.SetValueWithoutNotify(false);
        toggle.SendEvent(ClickEvent.GetPooled());
        Assert.Equal(new[] { (false, true), (false, true) }, seen);

        float last = -1f;
        slider.RegisterValueChangedCallback(e => last = e.newValue);
        slider.value = 42f;
        Assert.Equal(10f, slider.value);
        Assert.Equal(10f, last);
    }

    [Fact]
    public void StyleValuesAreKeptAndReadBack()
    {
        var ve = new VisualElement();
        ve.style.width = 120;
        ve.style.display = DisplayStyle.None;
        ve.style.opacity = 0f;
        ve.style.translate = new Translate(Length.Percent(50), 4);

        Assert.Equal(120f, ve.resolvedStyle.width);
        Assert.Equal(DisplayStyle.None, ve.resolvedStyle.display);
        Assert.Equal(0f, ve.resolvedStyle.opacity);
        Assert.Equal(LengthUnit.Percent, ve.style.translate.value.x.unit);
        Assert.Equal(1f, new VisualElement().resolvedStyle.opacity);

        var parent = new VisualElement();
        parent.Add(ve);
        parent.visible = false;
        Assert.False(ve.visible);
        ve.visible = true;
        Assert.True(ve.visible);

        ve.style.width = StyleKeyword.Null;
        ve.layout = new Rect(0, 0, 30, 10);
        Assert.Equal(30f, ve.resolvedStyle.width);
    }

    [Fact]
    public void ScheduledItemsRunWithTheFrameLoopWhileInAPanel()
    {
        var root = AttachedRoot();
        var ve = new VisualElement();
        int runs = 0;
        var item = ve.schedule.Execute(() => runs++).Every(100);

        Engine.RunFrames(10);
        Assert.Equal(0, runs);

        root.Add(ve);
        Engine.RunFrames(30);
        Assert.InRange(runs, 4, 6);

        item.Pause();
        int paused = runs;
        Engine.RunFrames(30);
        Assert.Equal(paused, runs);
        Assert.False(item.isActive);
    }

    [Fact]
    public void ListViewMakesAndBindsAnItemPerEntryAndSelectsOnClick()
    {
        var source = new List<string> { "alpha", "beta", "gamma" };
        var list = new ListView(source, 20f, () => new Label(), (item, i) => ((Label)item).text = source[i]);
        object selected = null;
        list.selectionChanged += items => selected = items.FirstOrDefault();

        var labels = list.Query<Label>().ToList();
        Assert.Equal(new[] { "alpha", "beta", "gamma" }, labels.Select(l => l.text));

        labels[1].SendEvent(ClickEvent.GetPooled());
        Assert.Equal(1, list.selectedIndex);
        Assert.Equal("beta", selected);

        source.Add("delta");
        list.RefreshItems();
        Assert.Equal("delta", list.Query<Label>().Last().text);
    }
}
