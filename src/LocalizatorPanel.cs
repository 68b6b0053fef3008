using UnityEngine.UIElements;

/// <summary>
/// The panel a localized element is shown in; active while the element is still on a panel.
/// </summary>
public class LocalizatorPanel
{
    public readonly IPanel panel;

    public LocalizatorPanel(IPanel panel)
    {
        this.panel = panel;
    }

    public bool active => panel != null;
}
