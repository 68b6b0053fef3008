/*
 * Drives a stack of menu screens. Start builds a table of the serialized screens keyed by their
 * runtime type name, and the generic open, insert and close methods look screens up there and hand
 * them to MenuScreenStack, which keeps only its top screen active. Popping calls back into the
 * controller, which opens the title menu when the stack empties outside a game and updates the new
 * top screen. Update latches UI accept and navigation input into a shared buffered flag, and a
 * static dropdown flag lets the stack refuse unforced pops while a dropdown is open. The
 * controller registers with the input service in Start and removes itself on disable or destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine.Utility;
using SYSALIN.Game;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Photon.Pun;
using Photon.Realtime;
using PlayFab;
using UI;
using UI.Popup;
using UI.Settings;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Profiling;

using Input = SYSALIN.Input.InputService;

public class MenuScreenController : MonoBehaviour, SYSALIN.Input.IShowCursorSource, SYSALIN.Input.IInputActionMapRequest
{
    /// <summary>
    /// Cached singleton: OnEnable sets it, OnDisable clears it if it still points here, and
    /// DomainReset clears it at play start.
    /// </summary>
    public static MenuScreenController _instance;

    /// <summary>
    /// When nothing is cached, searches the scene including inactive objects and caches the result.
    /// </summary>
    public static MenuScreenController Instance =>
        _instance ?? (_instance = FindObjectOfType<MenuScreenController>(true));

    /// <summary>
    /// Raised from OnApplicationFocus with the new focus state.
    /// </summary>
    public static Action<bool> OnApplicationFocusChanged;

    [SerializeField] public MenuScreen TitleMenu;
    [SerializeField] public MenuScreen EscapeMenu;
    [SerializeField] public MenuScreen MatchMakingMenu;
    [SerializeField] public MenuScreen Codex;
    [SerializeField] public MenuScreen Settings;
    [SerializeField] public MenuScreen LeavePopup;
    [SerializeField] public MenuScreen ConfirmPopup;
    [SerializeField] public MenuScreen GroupInvitePopup;
    [SerializeField] public MenuScreen EnterJoinCodePopup;
    [SerializeField] public MenuScreen GetJoinCodePopup;
    [SerializeField] public MenuScreen ReportCodePopup;

    [SerializeField] public KeyBindPopup KeybindPopup;
    [SerializeField] public UI.Popup.MessagePopup MessagePopup;
    [SerializeField] public NoRoomsAvailablePopup NoRoomsAvailablePopup;

    /// <summary>
    /// Set from the cancel action's button value on each OnCancelReceived callback.
    /// </summary>
    public bool _cancelButtonBuffered;

    /// <summary>
    /// Keyed by each screen's runtime type name, the same key Open&lt;T&gt; and FindScreen&lt;T&gt;
    /// build from typeof(T).Name, so a lookup only succeeds when T is the exact runtime type of a
    /// serialized screen.
    /// </summary>
    public Dictionary<string, MenuScreen> _allScreens;
    public MenuScreenStack _openMenuScreens;
    
    #region SINGLETON

    /// <summary>
    /// Static, so it stays set across instances; Start therefore also checks the instance fields.
    /// </summary>
    public static bool _isInitialized;

    #endregion

    public int OpenCount => _openMenuScreens.Count;
    
    /// <summary>
    /// Static flag read through MenuScreenStack.DropdownIsOpen; while it is true, unforced pops are
    /// refused.
    /// </summary>
    public static bool DropdownIsOpen;

    public IEnumerator Start()
    {
        // The flag is static, so the screen table and stack are also built when this instance
        // has none yet.
        if(!_isInitialized || _allScreens == null || _openMenuScreens == null)
        {
            // A collection initializer throws on a duplicate key, so two serialized screens of the
            // same runtime type would fail here.
            _allScreens = new Dictionary<string, MenuScreen>
            {
                { TitleMenu.GetType().Name, TitleMenu },
                { EscapeMenu.GetType().Name, EscapeMenu },
                { MatchMakingMenu.GetType().Name, MatchMakingMenu },
                { Codex.GetType().Name, Codex },
                { Settings.GetType().Name, Settings },
                { LeavePopup.GetType().Name, LeavePopup },
                { ConfirmPopup.GetType().Name, ConfirmPopup },
                { GroupInvitePopup.GetType().Name, GroupInvitePopup },
                { EnterJoinCodePopup.GetType().Name, EnterJoinCodePopup },
                { GetJoinCodePopup.GetType().Name, GetJoinCodePopup },
                { ReportCodePopup.GetType().Name, ReportCodePopup },
                { KeybindPopup.GetType().Name, KeybindPopup },
                { MessagePopup.GetType().Name, MessagePopup },
                { NoRoomsAvailablePopup.GetType().Name, NoRoomsAvailablePopup },
            };
            
            _openMenuScreens = new MenuScreenStack();

            _isInitialized = true;
        }
        
        // Registers this controller as an action-map request and cursor source; OnDisable and
        // OnDestroy remove it again.
        Input.AddInputActionMapRequest(this);
        Input.AddShowCursorSource(this);

        DisplayResolutions.DisplaysUpdated += OnDisplaysUpdated;

        // Gives other code 1.5 seconds to open a screen; if the stack is still empty, the main
        // menu opens (unless a game is running).
        yield return new WaitForSeconds(1.5f);
        
        // Reads the stack through _instance, which OnEnable has already set to this component
        // before Start runs.
        if(_instance._openMenuScreens.Count == 0)
            CheckIfStackEmpty();
        Main.firstMenuLoaded = true;
    }
    
    public void OnDestroy()
    {
        Input.RemoveInputActionMapRequest(this);
        Input.RemoveShowCursorSource(this);
    }

    public void OnEnable()
    {
        _instance = this;
    }

    public void OnDisable()
    {
        Input.RemoveInputActionMapRequest(this);
        Input.RemoveShowCursorSource(this);

        if (_instance == this)
            _instance = null;
    }

    public void OnCancelReceived(InputAction.CallbackContext ctx)
    {
        // ReadValueAsButton reduces the action value to pressed or not, so a release clears the
        // buffer.
        _cancelButtonBuffered = ctx.ReadValueAsButton();
    }

    public void OnDisplaysUpdated()
    {
        // Reapplies the title menu's visibility after displays change, but only while it is
        // active.
        if(TitleMenu && TitleMenu.isActiveAndEnabled)
            TitleMenu.SetVisibility(true);
    }

    public void OnDropdownOpenChanged(bool isOpen)
    {
        if (isOpen)
        {
            DropdownIsOpen = true;
        }
        else
        {
            // Closing does not clear the flag at once; the coroutine clears it after about 0.066
            // s, so PopScreen keeps refusing unforced pops for that short window.
            StartCoroutine(nameof(DelayedDropdownClosed));
        }
    }

    public IEnumerator DelayedDropdownClosed()
    {
        yield return new WaitForSeconds(0.066f);
        DropdownIsOpen = false;
    }

    public void OnApplicationFocus(bool hasFocus)
    {
        OnApplicationFocusChanged?.Invoke(hasFocus);
    }
    
    [SerializeField] bool _isAcceptDown;
    [SerializeField] bool _isNavigationDown;
    
    public void Update()
    {
        // Accept stays latched from the frame it is pressed until the frame it is released.
        if (Input.UIAccept.WasPressedThisFrame())
            _isAcceptDown = true;
        if(_isAcceptDown && Input.UIAccept.WasReleasedThisFrame())
            _isAcceptDown = false;

        var horizontal = Input.UINavigationHorizontal.ReadValue<float>();
        var vertical = Input.UINavigationVertical.ReadValue<float>();
        // Navigation counts as held while either axis is nonzero, e.g. horizontal 0 and vertical
        // -1. It clears only when both axes read exactly 0.
        if (((vertical != 0) || (horizontal != 0)))
            _isNavigationDown = true;
        if(_isNavigationDown && (vertical == 0) && (horizontal == 0))
            _isNavigationDown = false;

        var newState = IsPressed(_isAcceptDown) || IsPressed(_isNavigationDown);

        // Written every frame, so the buffered flag follows the latched accept and navigation
        // states.
        Input.MenuScreenInputBuffered = newState;
    }

    /// <summary>
    /// Returns true at the first true argument, and false when no argument is given or all are
    /// false.
    /// </summary>
    bool IsPressed(params bool[] actions)
    {
        foreach (var action in actions)
        {
            if (action)
                return true;
        }

        return false;
    }

    public void Open<T>() where T : MenuScreen
    {
        MenuScreen screen;
        _allScreens.TryGetValue(typeof(T).Name, out screen);

        // A missing key leaves screen null, so an unregistered type throws.
        if (screen == null)
            throw new Exception($"Opening wrong type of Screen {typeof(T)}");

        _openMenuScreens.PushScreen(screen);
    }
    
    /// <summary>
    /// Same lookup as Open&lt;T&gt;, but the screen goes just under the current top via
    /// PushScreenToBottom.
    /// </summary>
    public void OpenAndPushToBottom<T>() where T : MenuScreen
    {
        MenuScreen screen;
        _allScreens.TryGetValue(typeof(T).Name, out screen);

        if (screen == null)
            throw new Exception($"Opening wrong type of Screen {typeof(T)}");

        _openMenuScreens.PushScreenToBottom(screen);
    }

    /// <summary>
    /// Same lookup; index is a position in the stack's list, where the last position is the top.
    /// </summary>
    public void Insert<T>(int index) where T : MenuScreen
    {
        MenuScreen screen;
        _allScreens.TryGetValue(typeof(T).Name, out screen);

        if (screen == null)
            throw new Exception($"Opening wrong type of Screen {typeof(T)}");

        _openMenuScreens.InsertScreen(index, screen);
    }

    public void CloseTop(bool forceClose = false)
    {
        // force lets the pop go through while a dropdown is open.
        _openMenuScreens.PopScreen(forceClose);
    }

    /// <summary>
    /// The title menu opens on an empty stack unless a game is running: the client has a room
    /// (the hub or a mission, online or solo, even while leaving it for another), or the local
    /// game loop is in the game or its run (the pattern also matches a null loop).
    /// </summary>
    public void CheckIfStackEmpty()
    {
        if (_openMenuScreens.Count <= 0 && PhotonNetwork.CurrentRoom == null && GameLoopState.Instance is not 
                {
                    CurrentState: Client.Game or GameLoopState.Run
                })
            Open<TitleMenu>();
    }

    public static bool IsOpen()
    {
        // Goes through Instance, so static callers such as ToggleUGUIWithMenuScreenController can
        // use it, and it may trigger the scene search.
        return Instance._openMenuScreens.Count > 0;
    }

    public void ShowConfirmationPopup(string title, string body, Action acceptCallback, Action cancelCallback = null,
        Sprite icon = null)
    {
        // The screen is pushed first, then filled with the texts and callbacks.
        Open<ConfirmPopup>();
        ((ConfirmPopup)ConfirmPopup).Show(title, body, acceptCallback, cancelCallback, icon);
    }

    public void ShowGroupInvitePopup(string title, string body, Action acceptCallback, Action cancelCallback = null,
        Sprite icon = null)
    {
        Open<GroupInvitePopup>();
        ((GroupInvitePopup)GroupInvitePopup).Show(title, body, acceptCallback, cancelCallback, icon);
    }

    public void ShowMessagePopup(string title, string body, Action closeCallback = null)
    {
        Open<UI.Popup.MessagePopup>();
        MessagePopup.Show(title, body, closeCallback);
    }
    
    public void ShowNoRoomsAvailablePopup(string title)
    {
        // Here the content is set before the popup is placed under the current top.
        NoRoomsAvailablePopup.Show(title);
        OpenAndPushToBottom<NoRoomsAvailablePopup>();
    }
    
    public void ShowEnterJoinCodePopup()
    {
        Open<EnterJoinCodePopup>();
    }
    
    public void ShowGetJoinCodePopup()
    {
        Open<GetJoinCodePopup>();
    }

    public void ShowReportPopup(Player player, Dictionary<int, string> additionalInfo)
    {
        // Null when player is null, in which case the request is sent with a null PlayFabId.
        string rawPlayFabID = player?.GetPlayFabPlayerId(true);
        // Prefers the account display name from PlayFab and falls back to the Photon nickname on
        // error; both paths pass PhotonPlayer.ReportingAbuseReasons as the disabled reasons.
        PlayFabClientAPI.GetUserAccountInfo(new PlayFab.ClientModels.GetUserAccountInfoRequest { PlayFabId = rawPlayFabID }, 
            result =>
            {
                var nickName = result.UserInfo.TitleInfo.DisplayName;
                ShowReportPopup(rawPlayFabID, nickName, PhotonPlayer.ReportingAbuseReasons, additionalInfo);
            }, error =>
            {
                ShowReportPopup(rawPlayFabID, player.NickName, PhotonPlayer.ReportingAbuseReasons, additionalInfo);
            });
    }
    
    public void ShowReportPopup(string playerID, string nickName, List<int> disabledReasons, Dictionary<int, string> additionalInfo)
    {
        // The lookup key is "ReportPopup", so this opens only when ReportCodePopup's runtime type
        // is ReportPopup.
        OpenAndPushToBottom<ReportPopup>();
        ((ReportPopup)ReportCodePopup).Show(playerID, nickName, disabledReasons, additionalInfo);
    }

    public void CloseSpecific<T>() where T : MenuScreen
    {
        // IsOpen<T> checks only the top screen by exact type, so a T lower in the stack stays
        // open.
        if (!_openMenuScreens.IsOpen<T>())
            return;

        // Removing the top directly skips PopScreen's reactivation of the screen beneath and its
        // empty-stack check.
        _openMenuScreens.RemoveSpecificScreen(_openMenuScreens.TopScreen());
    }
    
    public void DisableGameInput()
    {
        // Same registration as Start; EnableGameInput undoes it.
        Input.AddInputActionMapRequest(this);
        Input.AddShowCursorSource(this);
    }

    public void EnableGameInput()
    {
        Input.RemoveInputActionMapRequest(this);
        Input.RemoveShowCursorSource(this);
    }

    public IEnumerator UpdateCoroutine()
    {
        // Waits one frame before checking the stack.
        yield return null;
        
        // when the stack is closed but this GO is still alive (destruction is queued)
        if (_openMenuScreens.Count == 0)
            DisableGameInput();

    }

    public void UpdateTopMenu()
    {
        // Also called by PopScreen after each pop.
        if (_openMenuScreens.Count == 0)
            return;

        _openMenuScreens.TopScreen()?.OnUpdate();
        CheckDpadRelease();
    }

    public void CheckDpadRelease()
    {
        // Releasing either navigation axis clears the EventSystem selection.
        if (Input.UINavigationVertical.WasReleasedThisFrame() || Input.UINavigationHorizontal.WasReleasedThisFrame())
            EventSystem.current.SetSelectedGameObject(null);
    }

    public T FindScreen<T>() where T : MenuScreen
    {
        MenuScreen screen;
        // Unlike Open<T>, a missing or mismatched screen gives null rather than an exception.
        _allScreens.TryGetValue(typeof(T).Name, out screen);

        return screen as T; 
    }
    
    #region Domain Reset

    /// <summary>
    /// Runs at subsystem registration when play starts, so an instance cached by an earlier play
    /// session is dropped and Instance searches the scene again.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    public static void DomainReset()
    {
        _instance = null;
    }
    #endregion
}

//I think the UI is too flexible right now, so this is a bit more restricted and tiered approach to implementing a stacking menu system
public class MenuScreenStack
{
    /// <summary>
    /// Ordered bottom to top; the last element is the top screen.
    /// </summary>
    public List<MenuScreen> _screenStack = new() { };

    public int Count => _screenStack.Count;
    
    public bool DropdownIsOpen => MenuScreenController.DropdownIsOpen;

    public void PushScreen(MenuScreen screen)
    {
        // Hides the previous top unless it is the screen being pushed.
        MenuScreen previousScreen = TopScreen();
        if (previousScreen && previousScreen != screen)
            previousScreen.gameObject.SetActive(false);
        
        // Pushing a screen again moves it to the top instead of adding a second entry, e.g.
        // pushing A onto [A,B,C] gives [B,C,A] with C hidden.
        if(_screenStack.Contains(screen))
            _screenStack.Remove(screen);
        
        screen.gameObject.SetActive(true);
        _screenStack.Add(screen);

        MenuSoundHandler.OnMenuScreenOpened?.Invoke();
    }
    
    public void PushScreenToBottom<T>(T screen) where T : MenuScreen
    {
        // The index is taken before any removal, so pushing C onto [A,B] gives [A,C,B]: C sits
        // just below B, with B deactivated and C active. On an empty stack the index is 0.
        var index = Mathf.Max(0, _screenStack.Count - 1);
        var previousScreen = TopScreen();
        if (previousScreen && previousScreen != screen)
            previousScreen.gameObject.SetActive(false);

        if (_screenStack.Contains(screen))
            _screenStack.Remove(screen);

        screen.gameObject.SetActive(true);
        _screenStack.Insert(index, screen);

        MenuSoundHandler.OnMenuScreenOpened?.Invoke();
    }

    public bool PopScreen(bool force = false)
    {
        // The pattern also rejects a null list; without force, an open dropdown blocks the pop and
        // the method returns false.
        if (_screenStack is not { Count: > 0 } || (!force && DropdownIsOpen))
            return false;
        
        _screenStack[^1].gameObject.SetActive(false);
        _screenStack.RemoveAt(_screenStack.Count - 1);
        // Only the top screen is active, so the one beneath shows again.
        TopScreen()?.gameObject.SetActive(true);
        // May push the title menu when this pop emptied the stack.
        MenuScreenController.Instance.CheckIfStackEmpty();
        MenuScreenController.Instance.UpdateTopMenu();
        MenuSoundHandler.OnMenuScreenClosed?.Invoke();

        return true;
    }
    
    public bool IsOpen<T>() where T : MenuScreen
    {
        // Exact type match, so a subclass of T on top does not count.
        return _screenStack.Count > 0 && _screenStack[^1] && _screenStack[^1].GetType() == typeof(T);
    }
    
    public MenuScreen TopScreen()
    {
        return _screenStack.Count == 0 ? null : _screenStack[_screenStack.Count - 1];
    }

    public void RemoveSpecificScreen(MenuScreen screen)
    {
        if(_screenStack.Contains(screen))
            _screenStack.Remove(screen);
        // Deactivates the screen even when it was not in the stack.
        screen.gameObject.SetActive(false);
    }

    public void InsertScreen(int index, MenuScreen screen)
    {
        MenuScreen previousScreen = TopScreen();
        // Unlike PushScreen, the previous top is hidden even when it is the screen being inserted,
        // and an existing entry is not removed first.
        if (previousScreen)
            previousScreen.gameObject.SetActive(false);

        screen.gameObject.SetActive(true);

        // An index below Count leaves the newly active screen under the old top, e.g. inserting C
        // at 0 into [A,B] gives [C,A,B].
        _screenStack.Insert(index, screen);
        
        MenuSoundHandler.OnMenuScreenOpened?.Invoke();
    }
}
