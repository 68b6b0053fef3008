using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using Button = UnityEngine.UIElements.Button;

public partial class MainMenu : MenuScreen
{
    public const string FlipTextClass = "flip-text";
    public const string FlipTextInClass = "flip-text--in";

    /// <summary>
    /// Milliseconds between two buttons flipping in.
    /// </summary>
    public const long FlipTextStaggerMs = 60;

    /// <summary>
    /// The popups opened, oldest first.
    /// </summary>
    public static readonly List<PopupName> OpenPopups = new List<PopupName>();

    public static event Action<PopupName> OnPopupOpened;

    public static MainMenu Instance { get; private set; }

    /// <summary>
    /// The panel for joining a private game, under the menu's root.
    /// </summary>
    public JoinPrivateGamePanel JoinPrivateGamePanel => _joinPrivateGamePanel ??= new JoinPrivateGamePanel(_mainmenuRoot?.Q<VisualElement>("join-private-game-panel"));

    private JoinPrivateGamePanel _joinPrivateGamePanel;

    public void Awake()
    {
        Instance = this;
        BindElements(GetComponent<UIDocument>().rootVisualElement);
    }

    /// <summary>
    /// Takes the menu's root and its controls by name from the menu's document (src/MainMenu.uxml).
    /// </summary>
    public void BindElements(VisualElement documentRoot)
    {
        _mainmenuRoot = documentRoot.Q("main-menu");
        _hostGameButton = _mainmenuRoot.Q<Button>("host-game-button");
        _joinGameButton = _mainmenuRoot.Q<Button>("join-game-button");
        _soloPlayButton = _mainmenuRoot.Q<Button>("solo-play-button");
        _tutorialButton = _mainmenuRoot.Q<Button>("tutorial-button");
        _resumeButton = _mainmenuRoot.Q<Button>("resume-button");
        _invitePlayersButton = _mainmenuRoot.Q<Button>("invite-players-button");
        _privateGameToggle = _mainmenuRoot.Q<UnityEngine.UIElements.Toggle>("lobby-private-toggle");
        _forceRespawnButton = _mainmenuRoot.Q<Button>("force-respawn-button");
        _logbookButton = _mainmenuRoot.Q<Button>("logbook-button");
        _settingsButton = _mainmenuRoot.Q<Button>("settings-button");
        _mainMenuButton = _mainmenuRoot.Q<Button>("main-menu-button");
        _quitButton = _mainmenuRoot.Q<Button>("quit-button");
        _playerRankIcon = _mainmenuRoot.Q("player-rank-icon");
    }

    /// <summary>
    /// The local player; null before one exists.
    /// </summary>
    public SYSALIN.Game.Player.LocalPlayer LocalPlayer => SYSALIN.Game.Player.LocalPlayer.Instance;

    public static void OpenPopup(PopupName popup)
    {
        if (!OpenPopups.Contains(popup))
            OpenPopups.Add(popup);
        OnPopupOpened?.Invoke(popup);
    }

    /// <summary>
    /// Flips the menu's button texts in one after another.
    /// </summary>
    public void SetupFlipTextAnimation()
    {
        if (_mainmenuRoot == null)
            return;

        List<Button> buttons = _mainmenuRoot.Query<Button>().ToList();
        for (int i = 0; i < buttons.Count; i++)
        {
            Button button = buttons[i];
            button.AddToClassList(FlipTextClass);
            button.RemoveFromClassList(FlipTextInClass);
            button.schedule.Execute(() => button.AddToClassList(FlipTextInClass)).StartingIn(i * FlipTextStaggerMs);
        }
    }
}
