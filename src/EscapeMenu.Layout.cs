using UnityEngine;
using UnityEngine.UIElements;

public partial class EscapeMenu
{
    [SerializeField] public Texture2D _controllerPs4;
    [SerializeField] public Texture2D _controllerXbox;
    [SerializeField] public Texture2D _controllerPs5;
    [SerializeField] public Texture2D _controllerGeneric;

    /// <summary>
    /// Opened by the menu stack: sets the menu up once, binds its layout's parts (src/EscapeMenu.uxml)
    /// and enters.
    /// </summary>
    public void OnEnable()
    {
        Initialize();
        VisualElement menuRoot = root;
        _keybindLayouts ??= menuRoot.Q("keybind-layouts");
        _controllerLayout ??= menuRoot.Q("controller-layout");
        _keyboardLayout ??= menuRoot.Q("keyboard-layout");
        _privateGameToggle ??= menuRoot.Q<Toggle>("private-game-toggle");
        _lobbyPanel ??= new LobbyPanel { _root = menuRoot.Q("lobby-panel"), _inviteFriendsButton = menuRoot.Q<Button>("invite-friends-button") };
        m_Panels.Register(_lobbyPanel);
        _rootObject?.RemoveFromClassList("visibility-none");
        RootCanvas.hideAllPanelEvent += OnHideAllPanels;
        OnEnter();
    }

    /// <summary>
    /// Closed by the menu stack.
    /// </summary>
    public void OnDisable()
    {
        RootCanvas.hideAllPanelEvent -= OnHideAllPanels;
        if (_rootObject != null)
            OnExit(true);
    }

    /// <summary>
    /// A request to hide all panels (the in-game menu key, a game state change) closes the open menu.
    /// </summary>
    public void OnHideAllPanels(PanelType panel)
    {
        ExitToMainMenu(false);
    }

    /// <summary>
    /// Leaves the menu; leaving the game too goes back to the ship or the title.
    /// </summary>
    public void ExitToMainMenu(bool leaveGame = true)
    {
        MenuScreenController.Instance?.CloseSpecific<EscapeMenu>();
        if (leaveGame)
            MainMenu.OnMainMenuPressed();
    }
}
