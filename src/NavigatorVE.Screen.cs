using System.Linq;
using UnityEngine.UIElements;

public partial class NavigatorVE
{
    /// <summary>
    /// The tabs of a navigator are the elements with this class; without any, its own children.
    /// </summary>
    public const string NAV_TAB = "navigator-tab";
    public const string NAV_TAB_SELECTED = "navigator-tab--selected";

    /// <summary>
    /// The element of a screen that holds its chest reward.
    /// </summary>
    public const string CHEST_REWARD = "chest-reward";

    /// <summary>
    /// The screen the navigator moves in.
    /// </summary>
    public MenuScreen Screen;

    /// <summary>
    /// The tab a win or a loss counts as the default one.
    /// </summary>
    public int DefaultTab;

    /// <summary>
    /// The tab clicked last; -1 before any.
    /// </summary>
    public int SelectedTab = -1;

    /// <summary>
    /// A navigator over a screen's whole layout: it takes the root's elements in and stands in
    /// their place.
    /// </summary>
    public NavigatorVE(MenuScreen screen, VisualElement root) : this()
    {
        Screen = screen;
        name = screen != null ? screen.GetType().Name + "-navigator" : "screen-navigator";
        if (root == null)
            return;
        foreach (VisualElement child in root.Children().ToList())
            Add(child);
        root.Add(this);
    }

    /// <summary>
    /// True while the screen shows no chest reward.
    /// </summary>
    public bool NoChestReward => this.Q(CHEST_REWARD) is not { } chest || !chest.GetDisplay();

    /// <summary>
    /// Selects the tab at the index and focuses it.
    /// </summary>
    public void ClickTab(int index)
    {
        var tabs = this.Query(className: NAV_TAB).ToList();
        if (tabs.Count == 0)
            tabs = Children().ToList();
        if (index < 0 || index >= tabs.Count)
            return;
        SelectedTab = index;
        for (int i = 0; i < tabs.Count; i++)
            tabs[i].EnableInClassList(NAV_TAB_SELECTED, i == index);
        SetFocus(tabs[index]);
    }
}
