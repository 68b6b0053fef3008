using UnityEngine;

/// <summary>
/// The main menu: the panel that is open, reachable through the menu now shown.
/// </summary>
public class MenuSystem : MonoBehaviour
{
    public static MenuSystem MenuUi { get; private set; }

    /// <summary>
    /// The open panel; null while none is.
    /// </summary>
    public UIPanel _activePanel;

    public void Awake()
    {
        MenuUi = this;
    }

    public void OnDestroy()
    {
        if (MenuUi == this)
        {
            MenuUi = null;
        }
    }

    /// <summary>
    /// Opens the panel in place of the one open.
    /// </summary>
    public void OpenPanel(UIPanel panel)
    {
        _activePanel = panel;
    }
}
