using System;
using UI.Popup;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The main menu as a menu screen (NavType.Mainmenu): its document holds the title screen's
/// controls and pages, which TitleMenu takes from it.
/// </summary>
public partial class MainMenu
{
    public const string PageClass = "main-menu-page";

    [SerializeField] public ConfirmMenuScreen ConfirmMenuScreen;
    [SerializeField] public PopupConfirmationScreen PopupConfirmationScreen;

    public VisualElement CharacterCustomization => this.Q("character-customization-page");
    public VisualElement CommunityPage => this.Q("community-page");

    /// <summary>
    /// Shows the page and hides the other pages beside it.
    /// </summary>
    public static void GoToPage(VisualElement page)
    {
        if (page == null)
            return;

        if (page.parent != null)
        {
            foreach (VisualElement other in page.parent.Children())
            {
                if (other != page && other.ClassListContains(PageClass))
                    other.SetVisible(false);
            }
        }

        page.SetVisible(true);
    }

    /// <summary>
    /// Opens the settings screen; it has a single page, so the tab, page and in-game arguments
    /// choose nothing.
    /// </summary>
    public void OPEN_SETTINGS(int tab, int page, bool fromGame)
    {
        OnSettingsButtonClicked();
    }

    public static void ExitGame() => OnQuitGameButtonClicked();

    /// <summary>
    /// Awake has already taken the menu's elements from its document.
    /// </summary>
    public override void OnInitialize()
    {
    }

    public override void OnEnter() => ShowNow();

    /// <summary>
    /// Update runs every frame already.
    /// </summary>
    public override void OnUpdate()
    {
    }

    public override bool OnExit(bool force = false) => true;

    public override void SetVisibility(bool visible) => _mainmenuRoot?.SetVisible(visible);

    /// <summary>
    /// The escape menu resumes the game; the title menu asks before quitting.
    /// </summary>
    public override void RequestExitMenu()
    {
        if (_isEscapeMenu)
            OnResumePressed();
        else
            ConfirmMenuScreen?.OpenConfirmScreen(Localization.GetText("QUIT_CONFIRM_MSG"),
                Localization.GetText("WOULD_YOU_LIKE_TO_QUIT"), () => { }, ExitGame);
    }
}

/// <summary>
/// The confirmation popup the main menu asks its questions with.
/// </summary>
public class ConfirmMenuScreen : ConfirmPopup
{
    public void OpenConfirmScreen(string title, string body, Action cancelCallback, Action confirmCallback)
    {
        Show(title, body, confirmCallback, cancelCallback);
    }
}

/// <summary>
/// The main menu's message popup with one button.
/// </summary>
public class PopupConfirmationScreen : UI.Popup.MessagePopup
{
    public void Open(DefaultableLocalizedString title, DefaultableLocalizedString body, string buttonKey)
    {
        Show(title?.String, body?.String);
        if (confirm != null)
            confirm.text = Localization.GetText(buttonKey);
    }
}
