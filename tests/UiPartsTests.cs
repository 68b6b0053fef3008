/*
 * Drives the UI Toolkit parts directly, with no frame loop. Each test builds a page scroller, tab
 * ribbon, grid, tooltip or state element in code. It fires click or submit events at the element
 * through the helpers, then checks the resulting index, classes, display style and callbacks. The
 * scroller and tooltip are added under a document root, since their setup runs on attach, while
 * the ribbon, grid and state element are used detached. Every test calls Engine.Reset first.
 */
using System.Collections.Generic;
using System.Linq;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The UI parts: a popup and a page scroller that set themselves up on attach, and the rules they
/// and the terminals rest on (tab ribbon pages, grid selection, tooltip targets).
/// </summary>
public class UiPartsTests
{
    /// <summary>
    /// Gives a root that sits in a live panel, so elements added under it get attach events and
    /// root.panel is set.
    /// </summary>
    private static VisualElement NewDocumentRoot()
    {
        return new GameObject("ui").AddComponent<UIDocument>().rootVisualElement;
    }

    private static void Click(VisualElement element)
    {
        // The using block disposes the pooled event, which returns it to the pool; setting target
        // before SendEvent makes the element itself the event's target.
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    private static void Submit(VisualElement element)
    {
        // Same pattern as Click, but with the navigation submit event, so the handler under test
        // is the one that reacts to submit rather than to a click.
        using (NavigationSubmitEvent evt = NavigationSubmitEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    [Fact]
    public void PageScrollerStepsOnGamepadSubmitAndSelectLightsOneDot()
    {
        Engine.Reset();
        VisualElement root = NewDocumentRoot();
        // The arrows, container and dot list start empty for Spawn to fill, and hasStartPage with
        // startPage 0 asks for page 0 once the scroller is attached.
        var scroller = new ContentScrollerVE
        {
            prev = new VisualElement(),
            next = new VisualElement(),
            container = new VisualElement(),
            dots = new List<VisualElement>(),
            hasStartPage = true,
            startPage = 0
        };
        scroller.Spawn(3);
        var pages = new List<int>();
        // Subscribed after Spawn but before attaching, so everything reported comes from the
        // attach, the submit or Select.
        scroller.OnPageChanged += pages.Add;

        root.Add(scroller);
        Submit(scroller.next);
        scroller.Select(2);

        // Trace: attaching reports start page 0, submitting on next steps to 1, and Select(2)
        // jumps to 2, so the handler sees exactly 0, 1, 2 in order.
        Assert.Equal(new[] { 0, 1, 2 }, pages);
        Assert.Equal(2, scroller.current);
        // Only the dot of the current page carries dot__active; the dots of pages 0 and 1 no
        // longer have it.
        Assert.Equal(new[] { false, false, true }, scroller.dots.Select(d => d.ClassListContains("dot__active")));
    }

    [Fact]
    public void TabRibbonShowsThePageOfTheClickedHeaderOnly()
    {
        Engine.Reset();
        // Pages go in with Add and headers with AddTab in the same order, so header i pairs with
        // page i.
        var ribbon = new TabsRibbon();
        var pages = new[] { new VisualElement(), new VisualElement(), new VisualElement() };
        foreach (VisualElement page in pages)
            ribbon.Add(page);
        var headers = new[] { new VisualElement(), new VisualElement(), new VisualElement() };
        foreach (VisualElement header in headers)
            ribbon.AddTab(header);
        var selected = new List<int>();
        ribbon.OnTabSelection += selected.Add;

        // The only report is for this click, since the handler was subscribed just before it.
        Click(headers[2]);

        Assert.Equal(2, ribbon.CurrentTabIndex);
        Assert.Equal(new[] { 2 }, selected);
        // Every page except the selected one is hidden with DisplayStyle.None, and the selected
        // one is shown with Flex.
        Assert.Equal(new[] { DisplayStyle.None, DisplayStyle.None, DisplayStyle.Flex }, pages.Select(p => p.style.display.value));
        Assert.True(headers[2].ClassListContains(TabsRibbon.TAB_SELECTED_STYLE));
        Assert.False(headers[0].ClassListContains(TabsRibbon.TAB_SELECTED_STYLE));
        // Tabs lists the pages, not the headers.
        Assert.Equal(pages, ribbon.Tabs);
    }

    [Fact]
    public void TabRibbonSkipsDisabledTabsWrapsAndStaysSilentUntilToldToFinish()
    {
        Engine.Reset();
        var ribbon = new TabsRibbon();
        for (int i = 0; i < 3; i++)
            ribbon.AddTab(new VisualElement(), i);
        var selected = new List<int>();
        ribbon.OnTabSelection += selected.Add;
        // Selecting tab 0 reports 0, the first entry of the expected list.
        ribbon.SetActiveTab(0);

        ribbon.SetTabState(1, false);
        // A disabled tab cannot be activated: the request leaves the index at 0 and reports
        // nothing.
        ribbon.SetActiveTab(1);
        Assert.Equal(0, ribbon.selectedIndex);

        // Next and Prev step over disabled tab 1 and wrap at both ends, going 0 to 2, 2 to 0, then
        // 0 back to 2, and each step reports its new index.
        ribbon.Next();
        Assert.Equal(2, ribbon.selectedIndex);
        ribbon.Next();
        Assert.Equal(0, ribbon.selectedIndex);
        ribbon.Prev();
        Assert.Equal(2, ribbon.selectedIndex);

        // After DoNotFinishCallback the next move still changes the index but no longer raises
        // OnTabSelection, so the selection list stops at four entries.
        ribbon.DoNotFinishCallback();
        ribbon.Next();
        Assert.Equal(0, ribbon.selectedIndex);

        Assert.Equal(new[] { 0, 2, 0, 2 }, selected);
        // activatedTabs holds each tab that was entered once, in the order first entered, while
        // disabledTabs holds only tab 1.
        Assert.Equal(new[] { 0, 2 }, ribbon.activatedTabs);
        Assert.Equal(new[] { 1 }, ribbon.disabledTabs);
        Assert.Equal(1, ribbon.tabs[1].userData);
    }

    [Fact]
    public void GridMakesAndBindsItsItemsAndAClickSelectsAndReports()
    {
        Engine.Reset();
        // Two columns over three items gives two rows, and the second row holds only item 2.
        var grid = new GridScrollView { Columns = 2 };
        grid.makeGridItem = () => new Label();
        grid.bindGridItem = (item, index) => ((Label)item).text = "reward " + index;
        var clicks = new List<(int, VisualElement)>();
        grid.itemClicked += (index, item) => clicks.Add((index, item));

        // Setting the source makes one element per item with makeGridItem and binds each by its
        // index, so the third label reads "reward 2"; selection starts at index 0.
        grid.gridItemsSource = new List<string> { "a", "b", "c" };

        Assert.Equal(3, grid.ItemCount);
        Assert.Equal("reward 2", ((Label)grid.BaseView.contentContainer[2]).text);
        Assert.Equal(0, grid.SelectedIndex);

        VisualElement third = grid.BaseView.contentContainer[2];
        Click(third);
        Assert.Equal(2, grid.SelectedIndex);
        Assert.Same(third, grid.SelectedItem);
        // Index 2 in a two-column grid is the first cell of the second row, and SelectedSlot reads
        // 0 for it.
        Assert.Equal(0, grid.SelectedSlot);
        // The click is reported exactly once, with both the index and the clicked element.
        Assert.Equal((2, third), clicks.Single());
        Assert.True(third.ClassListContains(GridScrollView.SELECTED_STYLE));
        Assert.False(grid.BaseView.contentContainer[0].ClassListContains(GridScrollView.SELECTED_STYLE));

        // 3 is past the last index, 2, so the selection stays on the third item.
        grid.FocusItem(3);
        Assert.Equal(2, grid.SelectedIndex);
        grid.SelectRow(0);
        Assert.Equal(0, grid.SelectedIndex);
        // -1 clears the selection and leaves no SelectedItem.
        grid.SelectedIndex = -1;
        Assert.Null(grid.SelectedItem);
    }

    [Fact]
    public void TooltipResolvesAnyChildToItsOutermostElementBelowTheTarget()
    {
        Engine.Reset();
        VisualElement root = NewDocumentRoot();
        var tooltip = new TooltipBaseVE();
        // Attaching makes this tooltip the Instance and sets its Target to the panel's visual
        // tree.
        root.Add(tooltip);
        var card = new VisualElement();
        var icon = new VisualElement();
        card.Add(icon);
        root.Add(card);

        Assert.Same(tooltip, TooltipBaseVE.Instance);
        Assert.Same(root.panel.visualTree, tooltip.Target);
        // GetLastElement climbs from the given element to the ancestor directly below Target;
        // under the visual tree that ancestor is root, which holds both card and icon.
        Assert.Same(root, tooltip.GetLastElement(icon));
        tooltip.Target = root;
        // With Target moved to root, the icon resolves to card, and card, already directly below
        // root, resolves to itself.
        Assert.Same(card, tooltip.GetLastElement(icon));
        Assert.Same(card, tooltip.GetLastElement(card));

        // AdjustTarget points the tooltip at card, and Setup with any context object then shows it
        // with card as CurrentElement.
        tooltip.AdjustTarget(card);
        tooltip.Setup((object)"context");
        Assert.True(tooltip.isShowing);
        Assert.Same(card, tooltip.CurrentElement);
        Assert.Equal(DisplayStyle.Flex, tooltip.style.display.value);

        // Hide undoes Setup's show: the flag clears and display returns to None.
        tooltip.Hide();
        Assert.False(tooltip.isShowing);
        Assert.Equal(DisplayStyle.None, tooltip.style.display.value);
    }
    [Fact]
    public void StateKeepsOneClassPerKeyAndRemovedStatesStayOffUntilAddedBack()
    {
        Engine.Reset();
        // The constructor's name becomes a class that stays on the element through every state
        // change below.
        var pip = new StateVE("pip-state");

        // Each key holds one class, so setting "low" under "health" removes "full".
        pip.SetClassState("health", "full");
        pip.SetClassState("health", "low");
        Assert.True(pip.ClassListContains("pip-state"));
        Assert.True(pip.ClassListContains("low"));
        Assert.False(pip.ClassListContains("full"));

        // RemoveState takes the class off the element but keeps it recorded under its key, so
        // HasClassState still returns true.
        pip.RemoveState("health");
        Assert.False(pip.ClassListContains("low"));
        Assert.True(pip.HasClassState("health", "low"));

        // Setting a different key does not bring back the removed "low".
        pip.SetClassState("shield", "up");
        Assert.False(pip.ClassListContains("low"));

        // AddStates re-applies every recorded state, which restores "low".
        pip.AddStates();
        Assert.True(pip.ClassListContains("low"));

        // The bool State swaps classes: true adds ActiveState, and false leaves NormalState on and
        // removes ActiveState.
        pip.State = true;
        Assert.True(pip.State);
        Assert.True(pip.ClassListContains(StateVE.ActiveState));
        pip.State = false;
        Assert.False(pip.State);
        Assert.True(pip.ClassListContains(StateVE.NormalState));
        Assert.False(pip.ClassListContains(StateVE.ActiveState));
    }
}
