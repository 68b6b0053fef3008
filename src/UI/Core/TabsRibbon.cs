using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// A row of tab headers over a set of pages: header i opens page i and hides the others. Tabs can
/// be disabled, stepped through with Next and Prev, and report a selection through OnTabSelection
/// while the ribbon is told to finish its callbacks.
/// </summary>
public partial class TabsRibbon : VisualElement
{
    public new class UxmlFactory : UxmlFactory<TabsRibbon, UxmlTraits> { }

    /// <summary>The fabricator terminal's tabs, in their ribbon order.</summary>
    public enum ETab
    {
        Stock,
        Inscribe,
        Recycle
    }

    public const string TAB_STYLE = "tab";
    public const string TAB_SELECTED_STYLE = "tab--selected";

    /// <summary>The element the ribbon was built on: itself, or the element handed to the constructor.</summary>
    public VisualElement ve;
    public VisualElement tabContainer;
    public VisualElement _content;

    /// <summary>The tab headers, in order.</summary>
    public List<VisualElement> tabs = new List<VisualElement>();
    /// <summary>The indices of the tabs that can be selected.</summary>
    public List<int> activatedTabs = new List<int>();
    public List<int> disabledTabs = new List<int>();

    public int selectedIndex = -1;
    public bool _finishCallback = true;

    public event Action<int> OnTabSelection;

    public TabsRibbon()
    {
        ve = this;
        tabContainer = new VisualElement { name = "tab-container" };
        _content = new VisualElement { name = "tab-content" };
        hierarchy.Add(tabContainer);
        hierarchy.Add(_content);
    }

    /// <summary>The children of the given element are the tab headers; the ribbon has no pages of its own.</summary>
    public TabsRibbon(VisualElement ve)
    {
        this.ve = ve;
        tabContainer = ve;
        _content = new VisualElement { name = "tab-content" };
        PackTabs();
        if (tabs.Count > 0)
            SetActiveTab(0);
    }

    /// <summary>Pages added in UXML or code go below the headers.</summary>
    public override VisualElement contentContainer => _content ?? this;

    /// <summary>The pages, in order.</summary>
    public List<VisualElement> Tabs => new List<VisualElement>(_content.Children());

    public int CurrentTabIndex => selectedIndex;

    public int activeTab => selectedIndex;

    public ETab CurrentTabType => (ETab)selectedIndex;

    public void Init()
    {
        PackTabs();
        SetActiveTab(selectedIndex < 0 ? 0 : selectedIndex);
    }

    /// <summary>Takes up pages added since the last pack, keeping the open page shown.</summary>
    public void OnUpdate()
    {
        if (tabs.Count != tabContainer.childCount)
            PackTabs();
    }

    public void OnActiveChanged(bool isActive)
    {
        ve.SetEnabled(isActive);
    }

    public void AddTab(VisualElement header)
    {
        AddTab(header, null);
    }

    public void AddTab(VisualElement header, object userData)
    {
        if (userData != null)
            header.userData = userData;
        tabContainer.Add(header);
        RegisterTab(header);
    }

    /// <summary>Takes every child of the tab container as a header, in order.</summary>
    public void PackTabs()
    {
        foreach (VisualElement header in tabs)
        {
            header.UnregisterCallback<ClickEvent>(OnHeaderClicked);
        }
        tabs.Clear();
        activatedTabs.Clear();
        foreach (VisualElement header in tabContainer.Children())
        {
            RegisterTab(header);
        }
        ShowSelected();
    }

    public void RegisterTab(VisualElement header)
    {
        header.AddToClassList(TAB_STYLE);
        header.RegisterCallback<ClickEvent>(OnHeaderClicked);
        tabs.Add(header);
        int index = tabs.Count - 1;
        if (!disabledTabs.Contains(index))
            activatedTabs.Add(index);
    }

    public void OnHeaderClicked(ClickEvent evt)
    {
        SetActiveTab(tabs.IndexOf((VisualElement)evt.currentTarget));
    }

    /// <summary>Opens the tab unless it is out of range or disabled.</summary>
    public void SetActiveTab(int index)
    {
        if (index < 0 || index >= Math.Max(tabs.Count, _content.childCount) || disabledTabs.Contains(index))
            return;
        selectedIndex = index;
        ShowSelected();
        if (_finishCallback)
            OnTabSelection?.Invoke(index);
    }

    public void ShowSelected()
    {
        for (int i = 0; i < tabs.Count; i++)
        {
            tabs[i].EnableInClassList(TAB_SELECTED_STYLE, i == selectedIndex);
        }
        int page = 0;
        foreach (VisualElement child in _content.Children())
        {
            child.style.display = page == selectedIndex ? DisplayStyle.Flex : DisplayStyle.None;
            page++;
        }
    }

    /// <summary>A disabled tab can't be opened; the open tab moves on when it is the one disabled.</summary>
    public void SetTabState(int index, bool enabled)
    {
        disabledTabs.Remove(index);
        activatedTabs.Remove(index);
        if (enabled)
            activatedTabs.Add(index);
        else
            disabledTabs.Add(index);
        activatedTabs.Sort();
        if (index < tabs.Count)
            tabs[index].SetEnabled(enabled);
        if (!enabled && index == selectedIndex)
            Next();
    }

    public void Next()
    {
        Step(1);
    }

    public void Prev()
    {
        Step(-1);
    }

    /// <summary>Opens the next selectable tab in the direction, wrapping at the ends.</summary>
    public void Step(int direction)
    {
        int count = Math.Max(tabs.Count, _content.childCount);
        for (int i = 1; i <= count; i++)
        {
            int index = ((selectedIndex + direction * i) % count + count) % count;
            if (!disabledTabs.Contains(index))
            {
                SetActiveTab(index);
                return;
            }
        }
    }

    /// <summary>Selections report through OnTabSelection again.</summary>
    public void FinishCallback()
    {
        _finishCallback = true;
    }

    /// <summary>Selections still switch pages but no longer report through OnTabSelection.</summary>
    public void DoNotFinishCallback()
    {
        _finishCallback = false;
    }
}
